/*
 * Level-select screen with two panels slid along local x. Count (1 or 2) tracks the visible panel,
 * and Next and Prev tween the panels between 800, 0 and -800. SetAllValusFunc unlocks the buttons
 * up to the "LevelNames" progress value that PlayScript raises, and OnLevels stores the chosen
 * level and loads scene 4.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class LevelScript : MonoBehaviour 
{
	public List<Button> LevelBtnObj = new List<Button>();
	public List<Image> LockObj = new List<Image>();
	public AudioSource BackSound;
	public GameObject btnBackObj, CoinObj, AllBtnImg,Loading, MainCanvas;
	public Text Coin_text;

	public GameObject Panal1, Panal2;
	public Button btnNext, btnPrev;

	/// <summary>
	/// The visible panel, 1 or 2. Each press of Next or Prev disables its own button, so Count
	/// stays within that range.
	/// </summary>
	int Count = 1;
	private iTween.EaseType AllEaseType=iTween.EaseType.easeOutExpo; 
	private float ItweenTime=.75f;
	void Update()
	{
		Coin_text.text = PlayerPrefs.GetInt ("TotalMoney").ToString ();

	}
	void Start () 
	{
		MainCanvas.SetActive (true);
		StartCoroutine (DelayAdvt ());
		Loading.SetActive (false);
		SetAllValusFunc ();

		Coin_text.text = PlayerPrefs.GetInt ("TotalMoney").ToString ();

		// Both panels start off to the right at x 800 so that Panal1 can slide in to 0.
		Panal1.transform.localPosition = new Vector3 (800, Panal1.transform.localPosition.y, Panal1.transform.localPosition.z);
		Panal2.transform.localPosition = new Vector3 (800, Panal2.transform.localPosition.y, Panal2.transform.localPosition.z);

		iTween.MoveTo (Panal1.gameObject, iTween.Hash ("x", 0f, "time", ItweenTime, "easetype", AllEaseType, "islocal", true));
		btnPrev.interactable = false;
		btnNext.interactable = true;
	}
	public void NextButton(){
	AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.swipe_lv);
		btnPrev.interactable = true;
		btnNext.interactable = false;
		Count++;
		if (Count == 2) {
			iTween.MoveTo (Panal1.gameObject, iTween.Hash ("x", -800f, "time", ItweenTime, "easetype", AllEaseType, "islocal", true));
			iTween.MoveTo (Panal2.gameObject, iTween.Hash ("x", 0f, "time", ItweenTime, "easetype", AllEaseType, "islocal", true));
		}
	}

	public void Prev () {
	AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.swipe_lv);
		btnPrev.interactable = false;
		btnNext.interactable = true;
		Count--;
		if (Count == 1) {
			iTween.MoveTo (Panal2.gameObject, iTween.Hash ("x", 800f, "time", ItweenTime, "easetype", AllEaseType, "islocal", true));
			iTween.MoveTo (Panal1.gameObject, iTween.Hash ("x", 0f, "time", ItweenTime, "easetype", AllEaseType, "islocal", true));
		}
	}

	IEnumerator DelayAdvt()
	{
		yield return new WaitForSeconds (1f);
	}

	void SetAllValusFunc()
	{
		for (int i = 0; i < LevelBtnObj.Count; i++) 
		{
			// With "LevelNames" at 2, buttons 0, 1 and 2 unlock, so the third level is the
			// furthest playable one. LockObj is indexed alongside LevelBtnObj and needs at least
			// as many entries.
			if (i <= PlayerPrefs.GetInt ("LevelNames")) 
			{
				LevelBtnObj [i].GetComponent<Button> ().interactable = true;
				LockObj [i].enabled = false;
			}
			else 
			{
				LevelBtnObj [i].GetComponent<Button> ().interactable = false;
				LockObj [i].enabled = true;
			}
		}
	}

	/// <summary>
	/// LVLNo is 1-based, because PlayScript reads it as LevelNo - 1 in its per-level lists.
	/// </summary>
	public void OnLevels(int LVLNo)
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		GlobalData.LevelNo = LVLNo;
		Application.LoadLevelAsync (4);
		Loading.SetActive (true);
	}
	public void OnBack()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Loading.SetActive (true);

		Application.LoadLevelAsync (2);
	}

	public void More()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Application.OpenURL (GlobalData.MoreGame);
	}

	public void OnPLusClicked()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		FirstScene.Instance.StoreScreen.SetActive(true);
	}
}
