/*
 * Tests the pop-up windows and audio controls: settings, main settings, standings, shop, back
 * button, sound toggle and effects volume. Opening a pausing window sets Time.timeScale to 0 and
 * closing it sets it back to 1. An application pause sends the music quiet and opens the window.
 * Window calls are made directly and key presses go through Host.Press, and a frame is run before
 * each check that depends on Update.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class WindowTests : EngineTest
{
	static GameObject Music ()
	{
		// A plain AudioSource object stands in for background music.
		GameObject music = Make ("Music");
		music.AddComponent<AudioSource> ();
		return music;
	}

	[Fact]
	public void SettingWindowPausesAndResumes ()
	{
		Build (() => {
			GameObject window = Make ("Settings");
			window.AddComponent<Canvas> ().enabled = false;
			window.AddComponent<SettingManager> ().gMainAudio = Music ();
		});
		Host.Frame ();
		SettingManager settings = GameObject.Find ("Settings").GetComponent<SettingManager> ();
		Canvas canvas = settings.GetComponent<Canvas> ();
		AudioSource music = GameObject.Find ("Music").GetComponent<AudioSource> ();

		settings.OpenWindow ();
		Assert.True (canvas.enabled);
		// Opening the settings window shows its canvas and stops game time. Escape later toggles
		// the same state once per frame.
		Assert.Equal (0f, Time.timeScale);
		settings.CloseWindow ();
		Assert.False (canvas.enabled);
		Assert.Equal (1f, Time.timeScale);
		Host.Press (KeyCode.Escape);
		Host.Frame ();
		Assert.True (canvas.enabled);
		Assert.Equal (0f, Time.timeScale);
		Host.Press (KeyCode.Escape);
		Host.Frame ();
		Assert.False (canvas.enabled);

		// An application pause stops the music and opens the paused window. Resuming restarts the
		// music, closes the window and restores time.
		settings.gameObject.SendMessage ("OnApplicationPause", true);
		Assert.False (music.isPlaying);
		Assert.True (canvas.enabled);
		Assert.Equal (0f, Time.timeScale);
		settings.gameObject.SendMessage ("OnApplicationPause", false);
		Assert.True (music.isPlaying);
		Assert.False (canvas.enabled);
		Assert.Equal (1f, Time.timeScale);

		settings.Quit ();
		Assert.True (Host.QuitRequested);
		settings.OpenWindow ();
		// Restart from an open, paused window still loads Level 01 with time running at 1 again.
		settings.Restart ();
		Host.Frame ();
		Assert.Equal ("Level 01", Application.loadedLevelName);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void MainSettingAndStandingsWindowsToggleAndLeave ()
	{
		Build (() => {
			GameObject main = Make ("MainSettings");
			main.AddComponent<Canvas> ();
			main.AddComponent<MainSettingManager> ().gMainAudio = Music ();
			GameObject standings = Make ("Standings");
			standings.AddComponent<Canvas> ();
			standings.AddComponent<StandingsManager> ();
		});
		Host.Frame ();
		MainSettingManager mainSettings = GameObject.Find ("MainSettings").GetComponent<MainSettingManager> ();
		StandingsManager standingsWindow = GameObject.Find ("Standings").GetComponent<StandingsManager> ();

		mainSettings.CloseWindow ();
		Assert.False (mainSettings.GetComponent<Canvas> ().enabled);
		// Pause flips between stopped and running time on each call.
		mainSettings.Pause ();
		Assert.Equal (0f, Time.timeScale);
		mainSettings.Pause ();
		Assert.Equal (1f, Time.timeScale);
		mainSettings.gameObject.SendMessage ("OnApplicationPause", true);
		Assert.False (GameObject.Find ("Music").GetComponent<AudioSource> ().isPlaying);
		// An application pause opens this window too, though CloseWindow had hidden it just
		// before.
		Assert.True (mainSettings.GetComponent<Canvas> ().enabled);
		mainSettings.gameObject.SendMessage ("OnApplicationPause", false);
		Assert.True (GameObject.Find ("Music").GetComponent<AudioSource> ().isPlaying);

		standingsWindow.CloseWindow ();
		Assert.False (standingsWindow.GetComponent<Canvas> ().enabled);
		standingsWindow.SelectGame ();
		Host.Frame ();
		Assert.Equal ("SelectGame", Application.loadedLevelName);
	}

	[Fact]
	public void ShopWindowTogglesHidesAndSwitchesInApp ()
	{
		Build (() => {
			Make ("ShopCanvas").AddComponent<Canvas> ().enabled = false;
			Make ("Shop").AddComponent<ShopManager> ();
			Make ("Gamedonia");
		});
		Host.Frame ();
		ShopManager shop = GameObject.Find ("Shop").GetComponent<ShopManager> ();
		Canvas canvas = GameObject.Find ("ShopCanvas").GetComponent<Canvas> ();
		shop.Shop ();
		Assert.True (canvas.enabled);
		shop.DisableShop ();
		Assert.False (canvas.enabled);

		// While the shop is enabled, EnabledInApp keeps the third object. Once the shop is
		// disabled, the same call removes it.
		shop.EnabledInApp ();
		Assert.NotNull (GameObject.Find ("Gamedonia"));
		shop.enabled = false;
		shop.EnabledInApp ();
		Assert.Null (GameObject.Find ("Gamedonia"));
	}

	[Fact]
	public void BackButtonQuits ()
	{
		Build (() => Make ("Native").AddComponent<NativeInterfaceHandler> ());
		Host.Frame ();
		Assert.False (Host.QuitRequested);
		// Escape is the only thing that asks to quit.
		Host.Press (KeyCode.Escape);
		Host.Frame ();
		Assert.True (Host.QuitRequested);
	}

	static void BuildSoundSwitch ()
	{
		Build (() => {
			GameObject camera = Make ("Camera");
			camera.AddComponent<AudioListener> ();
			GameObject sound = Make ("Sound");
			sound.AddComponent<Toggle> ();
			AudioSwitchManager switcher = sound.AddComponent<AudioSwitchManager> ();
			switcher.gMainAudio = Music ();
			switcher.gSound1 = camera;
		});
		Host.Frame ();
	}

	static void AssertAudio (bool on)
	{
		Assert.Equal (on, GameObject.Find ("Music").GetComponent<AudioSource> ().isPlaying);
		// Sound on means the music is playing and the camera's listener is enabled; sound off
		// means neither.
		Assert.Equal (on, GameObject.Find ("Camera").GetComponent<AudioListener> ().enabled);
	}

	[Fact]
	public void SoundSwitchRestoresAndFlipsTheSavedState ()
	{
		PlayerPrefs.SetInt ("Sound", 1);
		BuildSoundSwitch ();
		Assert.True (GameObject.Find ("Sound").GetComponent<Toggle> ().isOn);
		AssertAudio (true);
		GameObject.Find ("Sound").GetComponent<AudioSwitchManager> ().AudioControl ();
		// AudioControl flips the saved value from 1 to 0 and mutes both sources.
		Assert.Equal (0, PlayerPrefs.GetInt ("Sound"));
		AssertAudio (false);
	}

	[Fact]
	public void SoundSwitchFromAMissingKeyStartsMutedAndTurnsOn ()
	{
		BuildSoundSwitch ();
		// With no Sound key the switch starts off, and the first AudioControl saves 1 and turns
		// sound on.
		Assert.False (GameObject.Find ("Sound").GetComponent<Toggle> ().isOn);
		AssertAudio (false);
		GameObject.Find ("Sound").GetComponent<AudioSwitchManager> ().AudioControl ();
		Assert.Equal (1, PlayerPrefs.GetInt ("Sound"));
		AssertAudio (true);
	}

	[Fact]
	public void EffectsSliderSetsTheVolumeUntilTheObjectGoes ()
	{
		Build (() => {
			Make ("EffectsSlider").AddComponent<Slider> ();
			GameObject effects = Make ("Effects");
			effects.AddComponent<AudioSource> ();
			effects.AddComponent<VolumeHandler> ();
		});
		Host.Frame ();
		Slider slider = GameObject.Find ("EffectsSlider").GetComponent<Slider> ();
		GameObject effectsObject = GameObject.Find ("Effects");
		AudioSource source = effectsObject.GetComponent<AudioSource> ();
		slider.value = 0.3f;
		// Changing the slider sets the volume at once, with no frame needed.
		Assert.Equal (0.3f, source.volume);

		Object.Destroy (effectsObject);
		Host.Frame ();
		slider.value = 0.8f;
		// Once the effects object is destroyed, slider changes no longer reach the source, which
		// keeps 0.3.
		Assert.Equal (0.3f, source.volume);
	}
}
