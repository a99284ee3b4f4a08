/*
 * Opens a fixed app-store product page for one of eight apps, with one public parameterless method
 * per app, which is the shape a Unity UI button event can call directly; no state is kept, and the
 * empty Start and Update do nothing.
 */
using UnityEngine;

//Main Menu Ads Logo Lanuch according to individual URI
public class AdsHouseManager : MonoBehaviour
{
	void Start ()
	{

	}
	
	void Update ()
	{
	
	}
	
	public void MyAds_RW()
	{
		// OpenURL hands the custom-scheme URI to the operating system; nothing here checks whether
		// any app on the device handles it.
		Application.OpenURL("samsungapps://ProductDetail/com.welvenex.robotwarrior");
	}
	
	public void MyAds_GRD()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.welvenex.galaxyrobotdefense");
	}
	
	public void MyAds_4DLUCK()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.max.g1.fourdluck");
	}
	
	public void MyAds_4DLUCKPRO()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.max.g1.fourdluckpro");
	}
	
	public void MyAds_MPPLS()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.max.g1.malaysiapeoplesearch");
	}
	
	public void MyAds_JPJ()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.max.g1.malaysiajpjsummons");
	}
	
	public void MyAds_MPS()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.max.g1.malaysiaparkingsummons");
	}
	
	public void MyAds_SPS()
	{
		Application.OpenURL("samsungapps://ProductDetail/com.max.g1.singaporeparkingfines");
	}
}
