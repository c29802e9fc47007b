/*
 * Bootstrap scene that publishes itself through the static Instance so other scripts can open
 * StoreScreen and set CollectedCoinTxt. It writes default PlayerPrefs values only for keys that
 * are missing: level progress 0, 1000 starting coins, and trucks 2 to 4 locked. It then plays the
 * background sound and loads scene 1 after 0.01 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class FirstScene : MonoBehaviour {

	public static FirstScene Instance;
	public GameObject StoreScreen;
	public Text CollectedCoinTxt;

	void Start ()
	{
		Instance = this;

		// The HasKey guards let a returning player keep saved coins, unlocks and level progress,
		// since only missing keys are written.
		if (!PlayerPrefs.HasKey ("LevelNames")) {
			PlayerPrefs.SetInt ("LevelNames", 0);
		}
		if (!PlayerPrefs.HasKey ("TotalMoney")) {
			PlayerPrefs.SetInt ("TotalMoney", 1000);
		}
		if (!PlayerPrefs.HasKey ("Truck2")) {
			PlayerPrefs.SetInt ("Truck2", 0);
		}
		if (!PlayerPrefs.HasKey ("Truck3")) {
			PlayerPrefs.SetInt ("Truck3", 0);
		}
		if (!PlayerPrefs.HasKey ("Truck4")) {
			PlayerPrefs.SetInt ("Truck4", 0);
		}

		StartCoroutine (CallFirstSceneFunc (.01f));
	}
		
	/// <summary>
	/// The button is hidden only when a connection exists and the rewarded ad is requested;
	/// offline, the no-connection notice shows instead.
	/// </summary>
	public void WatchVideoFunc(GameObject WatchVideoBtn)
	{
		AllAdsScript.Instance.PlaySounds (AllAdsScript.Instance.ClickSound);
		if (AllAdsScript.Instance.IsInternetConnection ()) {
			AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false, false, false, true);
			WatchVideoBtn.SetActive (false);
		} else {
			AllAdsScript.Instance.NoInterConnectionShowFunc ();
		}
	}

	public void AllScreenCloseFunc(GameObject ScreenToClose)
	{
		if (GlobalData.isSound) {
			AllAdsScript.Instance.PlaySounds (AllAdsScript.Instance.ClickSound);
		}
		ScreenToClose.SetActive(false);
	}
	
	public IEnumerator CallFirstSceneFunc(float TimeVal)
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.BgSound);
		yield return new WaitForSeconds (TimeVal);
		Application.LoadLevelAsync (1);
	}


}
