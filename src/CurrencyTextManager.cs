/*
 * Shows each frame the reward currency name for the zone of the PlayVideoZoneButton on
 * currencyButton, followed by the stored currency amount.
 */
using UnityEngine;

public class CurrencyTextManager : MonoBehaviour {
	public GUIText currencyText;
	public GameObject currencyButton;

	// Use this for initialization
	void Start () {
		PlayVideoZoneButton playZoneScript = currencyButton.GetComponent<PlayVideoZoneButton>();

		currencyText.text = (
			AdColony.GetV4VCName(ADCAdManager.GetZoneIdByKey(playZoneScript.zoneIdKey)) +
			": " +
			ADCAdManager.GetRegularCurrencyAmount()
		);
	}

	// Update is called once per frame
	void Update () {
	
		// Looked up every frame, so a changed zoneIdKey shows at once.
		PlayVideoZoneButton playZoneScript = currencyButton.GetComponent<PlayVideoZoneButton>();

		currencyText.text = (
			AdColony.GetV4VCName(
				ADCAdManager.GetZoneIdByKey(playZoneScript.zoneIdKey)
			) +
			": " +
			ADCAdManager.GetRegularCurrencyAmount()
		);
	}
}
