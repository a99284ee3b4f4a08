/*
 * Tests the in-level pieces: mines, hazards, player damage, the round timers, stage unlocks and
 * small visual effects. From the asserted numbers, a default frame advances 0.02 s, because 25
 * frames show "00:00:50". The clock reads minutes:seconds:hundredths, and records are filed in
 * hundredths of a second. BuildRound builds a minimal round for any timer type, and EndRound
 * zeroes health and runs the frame in which the timer notices. The filed time is the clock as it
 * stood before that ending frame.
 */
using System.Text.RegularExpressions;
using CompleteProject;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public partial class LevelTests
{
	/// <summary>
	/// The Animator is attached before T, so it is already there when the mine component is added.
	/// </summary>
	static GameObject Mine<T> (string name) where T : Component, new()
	{
		GameObject mine = Make (name);
		mine.AddComponent<Animator> ();
		mine.AddComponent<T> ();
		return mine;
	}

	[Fact]
	public void MinesDropAndHurtThePlayer ()
	{
		LoadLevel01 ();
		GameObject landmine = Mine<LandmineAttack> ("Landmine");
		landmine.GetComponent<LandmineAttack> ().LandmineParticles = Host.Prefab ("Blast");
		Contact (landmine, player);
		// Contact with the landmine costs the player 10 health, removes the mine and leaves its
		// blast clone.
		Host.Frames (30);
		Assert.Equal (90, playerHealth.currentHealth);
		Assert.True (landmine == null);
		Assert.NotNull (GameObject.Find ("Blast(Clone)"));

		GameObject tankmine = Mine<TankmineAttack> ("Tankmine");
		tankmine.GetComponent<TankmineAttack> ().ExplosionAirParticles = Host.Prefab ("AirBlast");
		// The tank mine is left alone for 30 frames before contact. One more frame then costs
		// another 10 health.
		Host.Frames (30);
		Contact (tankmine, player);
		Host.Frame ();
		Assert.Equal (80, playerHealth.currentHealth);
		Assert.NotNull (GameObject.Find ("AirBlast(Clone)"));
		Assert.True (tankmine == null);

		TankMineManager dropper = Make ("Dropper").AddComponent<TankMineManager> ();
		GameObject prefab = Host.Prefab ("TankMine");
		prefab.AddComponent<Rigidbody> ();
		// All five sources are the same prefab, so every drop is a clone with a Rigidbody whose
		// velocity can be read.
		dropper.PowerSource1 = dropper.PowerSource2 = dropper.PowerSource3 = dropper.PowerSource4 = dropper.PowerSource5 = prefab;
		dropper.lifespan = 0.1f;
		Host.Frames (6);
		// Six frames with a 0.1 lifespan give four clones, each moving at -5 along x.
		Assert.Equal (new Vector3 (-5f, 0f, 0f), GameObject.Find ("TankMine(Clone)").GetComponent<Rigidbody> ().velocity);
		Assert.Equal (4, CountAndHide ("TankMine(Clone)"));
	}

	[Fact]
	public void AMineOnTheFloorShakesTheCamera ()
	{
		// The fixed seed makes the camera shake repeat the same way on every run.
		Host.Seed (7);
		LoadLevel01 ();
		GameObject mainCamera = Make ("Main Camera");
		mainCamera.tag = "MainCamera";
		mainCamera.transform.position = new Vector3 (0f, 10f, 0f);
		// The shake starts disabled, so the test can show that floor contact is what turns it on.
		mainCamera.AddComponent<CameraShake> ().enabled = false;
		Make ("Floor").tag = "Floor";
		GameObject tankmine = Mine<TankmineAttack> ("Tankmine");
		tankmine.GetComponent<TankmineAttack> ().ExplosionLandParticles = Host.Prefab ("LandBlast");

		Contact (tankmine, GameObject.FindGameObjectWithTag ("Floor"));
		Assert.True (mainCamera.GetComponent<CameraShake> ().enabled);
		Assert.NotNull (GameObject.Find ("LandBlast(Clone)"));
		Host.Frame ();
		Assert.True ((mainCamera.transform.position - new Vector3 (0f, 10f, 0f)).magnitude > 0f);
		Assert.True (tankmine == null);
		// After the shake the camera is back exactly at its start, and a floor hit does no harm to
		// the player.
		Host.Frames (60);
		Assert.Equal (new Vector3 (0f, 10f, 0f), mainCamera.transform.position);
		Assert.Equal (100, playerHealth.currentHealth);
	}

	[Fact]
	public void BlinkingRevealsAMineAndAFallKills ()
	{
		LoadLevel01 ();
		GameObject mine = Make ("HiddenMine");
		mine.AddComponent<SphereCollider> ();
		mine.AddComponent<MeshRenderer> ().enabled = false;
		mine.AddComponent<Animator> ();
		GameObject smoke = Make ("Smoke");
		mine.AddComponent<Blinking> ().Smoke = smoke;
		// After 10 frames the mine is still hidden and solid. By 20 frames it is shown, has become
		// a trigger, its smoke is off and its Appear trigger has fired.
		Host.Frames (10);
		Assert.False (mine.GetComponent<MeshRenderer> ().enabled);
		Assert.False (mine.GetComponent<SphereCollider> ().isTrigger);
		Host.Frames (10);
		Assert.True (mine.GetComponent<MeshRenderer> ().enabled);
		Assert.True (mine.GetComponent<SphereCollider> ().isTrigger);
		Assert.False (smoke.activeSelf);
		Assert.Contains ("Appear", mine.GetComponent<Animator> ().triggers);

		// Falling into the pit kills outright, however much health the player had.
		GameObject pit = Mine<FallDealth> ("Pit");
		Host.Frame ();
		Contact (pit, player);
		Assert.True (playerHealth.currentHealth <= 0);
		Assert.Contains ("PlayerDead", pit.GetComponent<Animator> ().triggers);
	}

	[Fact]
	public void PlayerDamageLowersHealthFlashesAndKills ()
	{
		LoadLevel01 ();
		Image damageImage = GameObject.Find ("DamageImage").GetComponent<Image> ();
		playerHealth.TakeDamage (30);
		Assert.Equal (70, playerHealth.currentHealth);
		Assert.Equal (70f, GameObject.Find ("HPSlider").GetComponent<Slider> ().value);
		Host.Frame ();
		// The flash starts at alpha 0.1 in the frame after the hit and fades from the next frame
		// on.
		Assert.Equal (0.1f, damageImage.color.a);
		Host.Frame ();
		Assert.True (damageImage.color.a < 0.1f);

		// 70 more damage takes health from 70 to 0. That fires Die and turns off both movement and
		// shooting.
		playerHealth.TakeDamage (70);
		Assert.Contains ("Die", player.GetComponent<Animator> ().triggers);
		Assert.False (player.GetComponent<PlayerMovement> ().enabled);
		Assert.False (player.GetComponentInChildren<PlayerShooting> ().enabled);
	}

	[Fact]
	public void ADeadPlayerNeitherMovesNorShoots ()
	{
		LoadLevel01 ();
		playerHealth.TakeDamage (100);
		// Input is fed after death. Over 20 frames the player stays at the origin, the enemy keeps
		// full health and no bullet appears.
		Host.SetAxis ("Horizontal", 1f);
		Host.SetAxis ("VerticalFire", 1f);
		Host.Frames (20);
		Assert.Equal (Vector3.zero, player.transform.position);
		Assert.Equal (100, enemyHealth.currentHealth);
		Assert.Null (GameObject.Find ("Bullet1(Clone)"));
	}

	[Fact]
	public void RoundTimerRunsFilesTheTimeUploadsFadesAndLoadsTheResult ()
	{
		// An empty builder is registered for the result scene so the final scene load has
		// something to load.
		Host.Register (Scenes.ResultScene, () => { });
		PlayerPrefs.SetInt ("CurGame", 1);
		PlayerPrefs.SetInt ("isTourGame", 0);
		LoadLevel01 ();
		Host.Frames (60);
		// 60 frames are 1.2 s, so the clock reads one second and some hundredths.
		Assert.Matches (new Regex (@"^00:01:[0-9]{2}$"), TextOf ("TimerText"));
		enemyHealth.TakeDamage (100, Vector3.zero);
		Host.Frame ();
		Assert.Equal ("WIN", PlayerPrefs.GetString ("CurGameStatus"));
		// Over 100 hundredths means the filed time is more than one second.
		Assert.True (PlayerPrefs.GetFloat ("Record1") > 100f);
		Assert.Equal (PlayerPrefs.GetFloat ("Record1"), PlayerPrefs.GetFloat ("game1score"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Unlock2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("NewStageUnlocked"));
		Assert.NotNull (GameObject.Find ("UploadResult"));
		// Over the next 150 frames the fade image passes half opacity, and the result scene
		// follows within 60 more frames.
		Host.Frames (150);
		Assert.True (GameObject.Find ("FadeImage").GetComponent<Image> ().color.a > 0.5f);
		Until (() => Application.loadedLevelName == Scenes.ResultScene, 60);
	}

	// A player alone, or with one or two enemies, and a round timer of the given kind.
	static void BuildRound<T> (int enemies) where T : MonoBehaviour, new()
	{
		Build (() => {
			GameObject hero = Make ("Hero");
			hero.tag = "Player";
			hero.AddComponent<Animator> ();
			hero.AddComponent<AudioSource> ();
			PlayerHealth health = hero.AddComponent<PlayerHealth> ();
			health.healthSlider = Make ("HeroSlider").AddComponent<Slider> ();
			health.damageImage = Make ("HeroFlash").AddComponent<Image> ();
			for (int i = 1; i <= enemies; i++) {
				GameObject enemy = Make ("Foe" + i);
				enemy.tag = "Enemy";
				enemy.AddComponent<EnemyHealth> ();
			}
			Text clock = Label ("Clock");
			clock.text = "00:00:00";
			T timer = clock.gameObject.AddComponent<T> ();
			// The fields are set by name through reflection because T is generic. Each timer type
			// used here must declare a public uploadscript field, or GetField returns null and
			// SetValue throws.
			typeof(T).GetField ("uploadscript").SetValue (timer, Make ("Upload"));
			if (enemies == 2) {
				// Only the two-enemy timer is given its enemies directly; the other timers get
				// none.
				typeof(T).GetField ("enemy").SetValue (timer, GameObject.Find ("Foe1"));
				typeof(T).GetField ("enemy2").SetValue (timer, GameObject.Find ("Foe2"));
			}
			clock.gameObject.AddComponent<Fading> ().fadeImage = Make ("Fade").AddComponent<Image> ();
		});
	}

	/// <summary>
	/// Setting currentHealth directly skips the damage path. The frame that follows is the one in
	/// which the timer sees the deaths.
	/// </summary>
	static void EndRound (bool playerDies, int enemiesDie)
	{
		if (playerDies)
			GameObject.Find ("Hero").GetComponent<PlayerHealth> ().currentHealth = 0;
		for (int i = 1; i <= enemiesDie; i++)
			GameObject.Find ("Foe" + i).GetComponent<EnemyHealth> ().currentHealth = 0;
		Host.Frame ();
	}

	[Fact]
	public void EveryRoundTimerRunsFromEmptyPrefsAndFilesItsTime ()
	{
		// 3000 frames, 60 s, pass before the timer exists. The clock still reads 00:00:50 after 25
		// frames, so it counts from its own start.
		Host.Frames (3000);
		BuildRound<Timer> (0);
		Host.Frames (25);
		Assert.Equal ("00:00:50", TextOf ("Clock"));
		EndRound (true, 0);
		Assert.Equal (50f, PlayerPrefs.GetFloat ("Record1"));
		// This timer files its time under game3score as well as Record1.
		Assert.Equal (50f, PlayerPrefs.GetFloat ("game3score"));

		PlayerPrefs.DeleteAll ();
		BuildRound<TimerWOEnemyManager> (0);
		Host.Frames (25);
		Assert.Equal ("00:00:50", TextOf ("Clock"));
		EndRound (true, 0);
		// This timer files WIN even though it is the player who dies.
		Assert.Equal ("WIN", PlayerPrefs.GetString ("CurGameStatus"));
		Assert.Equal (50f, PlayerPrefs.GetFloat ("Record1"));

		PlayerPrefs.DeleteAll ();
		BuildRound<TimerWithMultipleEnemyManager> (2);
		Host.Frames (25);
		// The frame that kills the first enemy moves the clock to 52. The round ends one frame
		// later, yet 52 is filed, not 54.
		EndRound (false, 1);
		Assert.Equal ("00:00:52", TextOf ("Clock"));
		EndRound (false, 2);
		Assert.Equal ("WIN", PlayerPrefs.GetString ("CurGameStatus"));
		Assert.Equal (52f, PlayerPrefs.GetFloat ("Record1"));
	}

	[Fact]
	public void RecordsTakeANewTimeAtEachRank ()
	{
		float[] saved = { 500f, 400f, 300f, 200f, 100f };
		for (int rank = 0; rank <= 5; rank++) {
			PlayerPrefs.DeleteAll ();
			for (int i = 0; i < 5; i++)
				PlayerPrefs.SetFloat ("Record" + (i + 1), saved [i]);
			BuildRound<TimerWOEnemyManager> (0);
			// One frame of 5.5 - rank seconds, filed as 550 - 100·rank hundredths.
			Host.Frame (5.5f - rank);
			EndRound (true, 0);
			for (int i = 0; i < 5; i++) {
				// Records stay longest first and a new time pushes the rest down. For rank 2 the
				// 3.5 s frame gives 350, so Record3 becomes 350, Record4 300, Record5 200, and 100
				// drops out. At rank 5 the time is 50, which ranks below all five and changes
				// nothing.
				float expected = i < rank ? saved [i] : i == rank ? 550f - 100f * rank : saved [i - 1];
				Assert.Equal (expected, PlayerPrefs.GetFloat ("Record" + (i + 1)));
			}
		}
	}

	[Fact]
	public void WhenThePlayerAndTheEnemiesDieOnOneStep ()
	{
		// When the player and every enemy die in the same frame, the single-enemy timer files WIN
		// and the two-enemy timer files FAIL.
		BuildRound<TimerWithEnemyManager> (1);
		Host.Frame ();
		EndRound (true, 1);
		Assert.Equal ("WIN", PlayerPrefs.GetString ("CurGameStatus"));

		BuildRound<TimerWithMultipleEnemyManager> (2);
		Host.Frame ();
		EndRound (true, 2);
		Assert.Equal ("FAIL", PlayerPrefs.GetString ("CurGameStatus"));
	}

	[Fact]
	public void StagesUnlockOnlyAfterAFreeGameAndAnnounceOnlyTheFirstTime ()
	{
		PlayerPrefs.SetInt ("CurGame", 1);
		PlayerPrefs.SetInt ("isTourGame", 1);
		BuildRound<TimerWithEnemyManager> (1);
		EndRound (false, 1);
		// Winning a tournament game unlocks nothing.
		Assert.Equal (0, PlayerPrefs.GetInt ("Unlock2"));
		Assert.Equal (0, PlayerPrefs.GetInt ("NewStageUnlocked"));

		PlayerPrefs.SetInt ("isTourGame", 0);
		BuildRound<TimerWithEnemyManager> (1);
		EndRound (false, 1);
		// A free win of game 1 unlocks stage 2 in both modes and raises the announcement flag.
		Assert.Equal (1, PlayerPrefs.GetInt ("Unlock2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("UnlockTour2"));
		Assert.Equal (1, PlayerPrefs.GetInt ("NewStageUnlocked"));

		// The flag is cleared, and winning again does not raise it because stage 2 is already
		// unlocked.
		PlayerPrefs.SetInt ("NewStageUnlocked", 0);
		BuildRound<TimerWithEnemyManager> (1);
		EndRound (false, 1);
		Assert.Equal (0, PlayerPrefs.GetInt ("NewStageUnlocked"));
	}

	[Fact]
	public void SmallEffectsDimCirclePoseAndFade ()
	{
		Build (() => {
			csLightControl flash = Make ("Flash").AddComponent<csLightControl> ();
			flash._lihgt = flash.gameObject.AddComponent<Light> ();
			GameObject moon = Make ("Moon");
			moon.transform.position = new Vector3 (2f, 0f, 0f);
			RotateAroundObject orbit = moon.AddComponent<RotateAroundObject> ();
			orbit.gameObjectToRotateAround = Make ("Center");
			orbit.rotationVector = Vector3.up;
			orbit.rotateSpeed = 90f;
			GameObject screen = Make ("ScreenOut");
			screen.AddComponent<Animator> ();
			screen.AddComponent<ScreenOutManager> ();
			Label ("Message").gameObject.AddComponent<MessageManager> ();
			GameObject walker = Make ("Walker");
			walker.AddComponent<Animator> ();
			walker.AddComponent<RandomAnimationPoint> ().normalizedTime = 0.25f;
			GameObject sparks = Make ("Sparks");
			sparks.AddComponent<ParticleSystem> ();
			sparks.AddComponent<RandomParticlePoint> ().normalizedTime = 0.4f;
		});
		Host.Frames (50);
		Assert.InRange (GameObject.Find ("Flash").GetComponent<Light> ().intensity, 0.45f, 0.55f);
		// 50 frames are 1 s at 90°/s, a quarter turn about up, which carries (2,0,0) to (0,0,-2).
		AssertNear (new Vector3 (0f, 0f, -2f), GameObject.Find ("Moon").transform.position);
		Assert.Contains ("ScreenAppear", GameObject.Find ("ScreenOut").GetComponent<Animator> ().triggers);
		Assert.Equal (1f, GameObject.Find ("Message").GetComponent<Text> ().color.a);
		Host.Frames (160);
		// After 210 frames in all, the light and the message text have both faded to zero.
		Assert.Equal (0f, GameObject.Find ("Flash").GetComponent<Light> ().intensity);
		Assert.Equal (0f, GameObject.Find ("Message").GetComponent<Text> ().color.a);

		// OnValidate applies the configured normalized time to the animator's Walk state and to
		// the particle clock.
		GameObject.Find ("Walker").SendMessage ("OnValidate");
		Animator walk = GameObject.Find ("Walker").GetComponent<Animator> ();
		Assert.Equal (("Walk", 0.25f), (walk.state, walk.normalizedTime));
		GameObject.Find ("Sparks").SendMessage ("OnValidate");
		Assert.Equal (0.4f, GameObject.Find ("Sparks").GetComponent<ParticleSystem> ().time);
	}
}
