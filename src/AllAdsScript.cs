using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Sounds and ads for every screen. It lives on the splash scene's root and keeps that root across
/// scene loads, so FirstScene beside it still holds the store screen in later scenes.
/// </summary>
public class AllAdsScript : MonoBehaviour {

	public static AllAdsScript Instance;
	public AudioClip ClickSound, swipe_lv, BgSound, LvlObg;
	public GameObject NoInternetScreen;

	void Awake ()
	{
		Instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void PlaySounds (AudioClip Clip)
	{
		GetComponent<AudioSource> ().PlayOneShot (Clip);
	}

	/// <summary>
	/// Shows an interstitial, a banner at Position and a rewarded video, each when its flag is set.
	/// No caller sets the fourth flag.
	/// </summary>
	public void ShowAllAdsFunc (AdPosition Position, bool Interstitial, bool Banner, bool Unused, bool RewardedVideo)
	{
		if (Interstitial) {
			new InterstitialAd ().Show ();
		}
		if (Banner) {
			new BannerView (Position).Show ();
		}
		if (RewardedVideo) {
			new RewardedAd ().Show ();
		}
	}

	public bool IsInternetConnection ()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public void NoInterConnectionShowFunc ()
	{
		NoInternetScreen.SetActive (true);
	}
}
