using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdsTests : EngineTest
{
	/// <summary>
	/// The AudioSource goes on first, so it is already present when ADCManager is added. Outside
	/// Build, AddComponent hands the object to Host.Activate straight away, before zoneIdKey and
	/// MessageUser are assigned below.
	/// </summary>
	static ADCManager AdManager (string zoneKey)
	{
		GameObject ads = Make ("ADCManager");
		ads.AddComponent<AudioSource> ();
		ADCManager manager = ads.AddComponent<ADCManager> ();
		manager.zoneIdKey = zoneKey;
		manager.MessageUser = Label ("AdMessage");
		return manager;
	}

	[Fact]
	public void TourRestartReselectsTheTourGameOrPlaysTheFreeGameVideo ()
	{
		PlayerPrefs.SetInt ("EntryGame2", 40);
		Host.Load ("SelectGame");
		Host.Frame ();
		PlayerPrefs.SetInt ("isTourGame", 1);
		PlayerPrefs.SetInt ("CurGame", 2);
		PreTourEntryManager preTour = GameObject.Find ("Menu").GetComponent<PreTourEntryManager> ();
		preTour.TourRestart ();
		Assert.Equal ("40", TextOf ("EntryCoinRequired"));
		Assert.True (GameObject.Find ("TourEntryCanvas").GetComponent<Canvas> ().enabled);

		ADCAdManager.AddZone ("free", "vz1", "", 0);
		AdManager ("free");
		Host.Frame ();
		PlayerPrefs.SetInt ("isTourGame", 0);
		preTour.TourRestart ();
		// One frame has to run before the check, because Application.LoadLevel only sets
		// Host.pendingLevel and the load happens at the end of the frame.
		Host.Frame ();
		Assert.Equal ("Level 02", Application.loadedLevelName);
	}

	[Fact]
	public void FreeCoinVideoAddsCreditsAndTheSampleLabelsShowIt ()
	{
		ADCAdManager.AddZone ("coin", "vz2", "Coins", 10);
		Build (() => {
			Label ("Credit", Make ("HUDCanvas").transform);
			AdManager ("coin");
			GameObject button = Make ("CoinButton");
			button.AddComponent<PlayVideoZoneButton> ().zoneIdKey = "coin";
			GameObject counter = Make ("Counter");
			CounterText counterText = counter.AddComponent<CounterText> ();
			counterText.counterText = counter.AddComponent<GUIText> ();
			counterText.counterName = "VideoFinished";
			GameObject currency = Make ("Currency");
			CurrencyTextManager currencyText = currency.AddComponent<CurrencyTextManager> ();
			currencyText.currencyText = currency.AddComponent<GUIText> ();
			currencyText.currencyButton = button;
			GameObject warning = Make ("Warning");
			warning.AddComponent<GUIText> ();
			warning.AddComponent<NoAdsInUnityEditorWarningLogic> ().displayWarningText = true;
		});
		PlayerPrefs.SetInt ("Credit", 50);
		Host.Frame ();
		GameObject.Find ("ADCManager").GetComponent<ADCManager> ().WatchVideoFreeCoin ();
		Host.Frame ();

		// The gain is 65 - 50 = 15 credits. That is not the 10 the zone was registered with, which
		// only appears on the currency label.
		Assert.Equal (65, PlayerPrefs.GetInt ("Credit"));
		Assert.Equal ("65", TextOf ("Credit"));
		Assert.True (GameObject.Find ("ADCManager").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal ("VideoFinished callback called 1 time(s)", GameObject.Find ("Counter").GetComponent<GUIText> ().text);
		Assert.Equal ("Coins: 10", GameObject.Find ("Currency").GetComponent<GUIText> ().text);
		Color warningColor = GameObject.Find ("Warning").GetComponent<GUIText> ().color;
		// The tuple compares only r, g and b. (1, 0, 0) are Color.red's channels, and alpha is
		// left out of the check.
		Assert.Equal ((1f, 0f, 0f), (warningColor.r, warningColor.g, warningColor.b));
	}

	[Fact]
	public void VideoRewardNeedsExactlyOneMoreFinishedVideo ()
	{
		ADCAdManager.AddZone ("coin", "vz2", "Coins", 10);
		Build (() => {
			Label ("Credit", Make ("HUDCanvas").transform);
			AdManager ("coin");
		});
		PlayerPrefs.SetInt ("Credit", 50);
		Host.Frame ();
		ADCManager ads = GameObject.Find ("ADCManager").GetComponent<ADCManager> ();
		ads.WatchVideoFreeCoin ();
		// Two calls before any frame runs are expected to add nothing, so Credit stays at 50
		// rather than 65 or 80.
		ads.WatchVideoFreeCoin ();
		Host.Frame ();
		Assert.Equal (50, PlayerPrefs.GetInt ("Credit"));
	}

	[Fact]
	public void StoreLinksOpenTheirUrls ()
	{
		Build (() => {
			Make ("Ads").AddComponent<AdsHouseManager> ();
			Make ("Menu").AddComponent<PreTourEntryManager> ();
		});
		AdsHouseManager ads = GameObject.Find ("Ads").GetComponent<AdsHouseManager> ();
		// Each URL is checked straight after its call, with no frame in between. So the links are
		// expected to open synchronously, and each call overwrites Host.OpenedUrl.
		ads.MyAds_RW ();
		Assert.Equal ("samsungapps://ProductDetail/com.welvenex.robotwarrior", Host.OpenedUrl);
		ads.MyAds_SPS ();
		Assert.Equal ("samsungapps://ProductDetail/com.max.g1.singaporeparkingfines", Host.OpenedUrl);
		GameObject.Find ("Menu").GetComponent<PreTourEntryManager> ().RateAndReview ();
		Assert.Equal ("market://details?id=com.example.littleshooter", Host.OpenedUrl);
	}
}
