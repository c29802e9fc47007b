/*
 * Main menu that sets the sound button sprite from GlobalData.isSound, requests an ad on start and
 * loads scene 2 on Play. Sound_click flips the shared flag, swaps the sprite and sets the global
 * listener volume, and the other handlers open the store links.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class MainScript : MonoBehaviour {

	public Sprite imgSoundOn, imgSoundOff;
	public GameObject btnSound;
	public GameObject Loading;

	// Use this for initialization
	void Start () 
	{
		if (GlobalData.isSound) {
			btnSound.GetComponent<Image>().sprite = imgSoundOn;
		} else if (!GlobalData.isSound) {
			btnSound.GetComponent<Image>().sprite = imgSoundOff;
		}
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, true, false, false, false);	
		Loading.SetActive (false);
	}

	public void OnPlay()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Loading.SetActive (true);

		Application.LoadLevelAsync (2);
	}

	public void MoreClick()
	{
		if (GlobalData.isSound) {
			AllAdsScript.Instance.PlaySounds (AllAdsScript.Instance.ClickSound);
		}
		Application.OpenURL (GlobalData.MoreGame);
	}
	public void RateUsClick()
	{
		if (GlobalData.isSound) {
			AllAdsScript.Instance.PlaySounds (AllAdsScript.Instance.ClickSound);
		}
		Application.OpenURL (GlobalData.LikeGame);
	}

	public void Sound_click()
	{
		// The toggle is stored in GlobalData, so it survives scene loads and is read by the
		// isSound checks in other scripts.
		GlobalData.isSound = !GlobalData.isSound;
		btnSound.GetComponent<Image>().sprite = GlobalData.isSound ? imgSoundOn : imgSoundOff;
		// Volume 0 on the listener silences every audio source, whatever the isSound checks
		// elsewhere decide.
		AudioListener.volume = GlobalData.isSound ? 1f : 0f;
	}



}
