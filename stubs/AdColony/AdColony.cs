// Stand-in for the AdColony ad SDK and its sample manager (not their code). No real ads: a shown
// video counts as started and then finished, and a finished video in a rewarded zone adds the
// zone's reward to the regular currency amount. The host sets the zones.
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	public delegate void AdAvailabilityChangeDelegate (bool available, string zoneId);

	public static bool IsVideoAvailable (string zoneId)
	{
		return ADCAdManager.Instance.ZoneById (zoneId) != null;
	}

	public static string GetV4VCName (string zoneId)
	{
		ADCAdManager.Zone zone = ADCAdManager.Instance.ZoneById (zoneId);
		return zone == null ? "" : zone.currencyName;
	}
}

public class ADCAdManager
{
	internal class Zone
	{
		public string key, id, currencyName;
		public int reward;
	}

	public static ADCAdManager Instance { get; private set; } = new ADCAdManager ();

	readonly List<Zone> zones = new List<Zone> ();
	readonly Dictionary<string, int> counters = new Dictionary<string, int> ();
	readonly List<AdColony.AdAvailabilityChangeDelegate> listeners = new List<AdColony.AdAvailabilityChangeDelegate> ();
	int regularCurrency;

	// Host: a fresh ad service with no zones.
	public static void Reset ()
	{
		Instance = new ADCAdManager ();
	}

	// Host: a zone; a reward above 0 makes it a rewarded (V4VC) zone.
	public static void AddZone (string key, string zoneId, string currencyName, int reward)
	{
		Instance.zones.Add (new Zone { key = key, id = zoneId, currencyName = currencyName, reward = reward });
		foreach (AdColony.AdAvailabilityChangeDelegate listener in Instance.listeners)
			listener (true, zoneId);
	}

	internal Zone ZoneById (string zoneId)
	{
		return zones.Find (z => z.id == zoneId);
	}

	public int GetCounter (string counterName)
	{
		int count;
		return counters.TryGetValue (counterName, out count) ? count : 0;
	}

	public static string GetZoneIdByKey (string key)
	{
		Zone zone = Instance.zones.Find (z => z.key == key);
		return zone == null ? "" : zone.id;
	}

	public static void AddOnAdAvailabilityChangeMethod (AdColony.AdAvailabilityChangeDelegate method)
	{
		Instance.listeners.Add (method);
	}

	public static void RemoveOnAdAvailabilityChangeMethod (AdColony.AdAvailabilityChangeDelegate method)
	{
		Instance.listeners.Remove (method);
	}

	public static void ShowVideoAdByZoneKey (string zoneKey, bool showPrePopup, bool showPostPopup)
	{
		Zone zone = Instance.zones.Find (z => z.key == zoneKey);
		if (zone == null)
			return;
		Instance.Count ("VideoStarted");
		Instance.Count ("VideoFinished");
		if (zone.reward > 0)
			Instance.regularCurrency += zone.reward;
	}

	public static int GetRegularCurrencyAmount ()
	{
		return Instance.regularCurrency;
	}

	void Count (string counterName)
	{
		counters [counterName] = GetCounter (counterName) + 1;
	}
}

public class PlayVideoZoneButton : MonoBehaviour
{
	public string zoneIdKey;
}
