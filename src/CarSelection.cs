/*
 * Runs a four-truck selection screen in which moveIndx (0 to 3) is the truck on show. The
 * MOVE*Func methods tween the truck objects so the current one sits at local x 0, earlier ones at
 * -2800 and later ones at 1100, and they switch off the arrow button at either end. Each frame,
 * LateUpdate eases this object toward the matching entry in Cars. Update refreshes the coin label
 * and shows either the select button or the buy button with lock and price, based on the
 * PlayerPrefs flags "Truck2" to "Truck4". UnlockTruck spends "TotalMoney" to set those flags, and
 * OnSelect stores the choice in GlobalData.iTruck and loads scene 3.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using DG.Tweening;
using UnityEngine.UI;

public class CarSelection : MonoBehaviour
{
	/// <summary>
	/// Index of the truck on show, used to index Cars and to choose the layout, price and
	/// GlobalData.iTruck value. Nothing clamps it: it stays in 0..3 only because MOVE0Func and
	/// MOVE3Func make Prev and Next non-interactable at the ends.
	/// </summary>
	public int moveIndx;

	public GameObject Selectbtn,Btnback,BuyCoinBtn,Lock_img;
	public GameObject Truck1 , Truck2 , Truck3 , Truck4;
	public GameObject UpCoinObj;
	public Text TruckBuyCoinTxt;
	public Text Coin_text;
	public Image Bar_1,Bar_2,Bar_3,Bar_4;
	public Button btnNext, btnPrev;
	public GameObject Loading;

	/// <summary>
	/// Every truck tween uses this ease and ItweenTime, so all four trucks arrive together.
	/// </summary>
	private iTween.EaseType AllEaseType=iTween.EaseType.easeOutExpo; 
	private float ItweenTime=.9f;
	void Start () 
	{
		Loading.SetActive (false);

		moveIndx = 0;
		MOVE0Func ();

		StartCoroutine (ADS ());
	}

	/// <summary>
	/// Target transforms, one for each moveIndx value; LateUpdate indexes it every frame, so it
	/// needs at least four entries.
	/// </summary>
	public List<Transform> Cars = new List<Transform>();
	/// <summary>
	/// These are per-frame fractions, not speeds. Each LateUpdate closes 9.2% of the remaining
	/// distance and 6% of the remaining rotation, so a 10-unit gap becomes 9.08 after one frame,
	/// and the glide slows as it nears the target and runs faster at higher frame rates.
	/// </summary>
	private float Time_Move=0.092f, Time_Rotate=0.06f;

	void LateUpdate()
	{
		Vector3 targetPosition = Cars[moveIndx].position; 
		Quaternion targetRotation = Cars[moveIndx].transform.rotation ;

		transform.position = Vector3.Lerp(transform.position, targetPosition,Time_Move );
		transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation,Time_Rotate);
		print ("moveIndx" + moveIndx);
	}
	void Update () 
	{
		// The coin text is read back from PlayerPrefs every frame, so a purchase in UnlockTruck
		// shows without any explicit refresh.
		Coin_text.text = PlayerPrefs.GetInt ("TotalMoney").ToString();

		// The truck at index 0 has no purchase flag and is always selectable.
		if(moveIndx==0)
		{
			Selectbtn.SetActive (true);
			BuyCoinBtn.SetActive (false);
			Lock_img.SetActive (false);
		}
		else if (moveIndx == 1)
		{
			// A flag value of 1 means bought; FirstScene seeds missing flags with 0, so an
			// unbought truck falls to the locked branch.
			if (PlayerPrefs.GetInt ("Truck2") == 1) 
			{
				Selectbtn.SetActive (true);
				BuyCoinBtn.SetActive (false);
				Lock_img.SetActive (false);
			} 
			else 
			{
				Selectbtn.SetActive (false);
				BuyCoinBtn.SetActive (true);
				Lock_img.SetActive (true);
				// The shown price has to match the amount UnlockTruck deducts for the same index,
				// because the two are written separately.
				TruckBuyCoinTxt.text = "5000";
			}

		}
		else if (moveIndx == 2)
		{
			if (PlayerPrefs.GetInt ("Truck3") == 1) 
			{
				Selectbtn.SetActive (true);
				BuyCoinBtn.SetActive (false);
				Lock_img.SetActive (false);
			} 
			else 
			{
				Selectbtn.SetActive (false);
				BuyCoinBtn.SetActive (true);
				Lock_img.SetActive (true);
				TruckBuyCoinTxt.text = "8000";
			}
		}
		else if (moveIndx == 3)
		{
			if (PlayerPrefs.GetInt ("Truck4") == 1) 
			{
				Selectbtn.SetActive (true);
				BuyCoinBtn.SetActive (false);
				Lock_img.SetActive (false);
			} else 
			{
				Selectbtn.SetActive (false);
				BuyCoinBtn.SetActive (true);
				Lock_img.SetActive (true);
				TruckBuyCoinTxt.text = "10000";
			}
		}

	}

/// <summary>
/// The method increments first and then calls the layout for the new index; only one test can
/// match. At index 3 the Next button is already non-interactable, so the index cannot reach 4
/// through the UI.
/// </summary>
public void NextButton(){
	AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.swipe_lv);
		moveIndx++;
		if (moveIndx == 0)
		{
			MOVE0Func ();
		}
		if (moveIndx == 1)
		{
			MOVE1Func ();
		}
		if (moveIndx == 2)
		{
			MOVE2Func ();
		}
		if (moveIndx == 3)
		{
			MOVE3Func ();
		}
	}
	/// <summary>
	/// Mirrors NextButton after decrementing; MOVE0Func disables Prev at index 0, so the UI cannot
	/// drive the index below 0.
	/// </summary>
	public void Prev () {
	AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.swipe_lv);
		moveIndx--;
		if (moveIndx == 3)
		{
			MOVE3Func ();
		}
		if (moveIndx == 2)
		{
			MOVE2Func ();
		}
		if (moveIndx ==1)
		{
			MOVE1Func ();
		}
		if (moveIndx == 0)
		{
			MOVE0Func ();
		}
	}

	public void MOVE0Func()
	{
		// "islocal" makes x a local coordinate, and only x is tweened, so y and z keep their scene
		// placement.
		iTween.MoveTo(Truck1.gameObject,iTween.Hash("x",0f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck2.gameObject,iTween.Hash("x",1100f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck3.gameObject,iTween.Hash("x",1100f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck4.gameObject,iTween.Hash("x",1100f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		btnPrev.interactable = false;
		btnNext.interactable = true;
	}
	public void MOVE1Func()
	{
		iTween.MoveTo(Truck1.gameObject,iTween.Hash("x",-2800f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck2.gameObject,iTween.Hash("x",0f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck3.gameObject,iTween.Hash("x",1100f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck4.gameObject,iTween.Hash("x",1100f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		btnPrev.interactable = true;
		btnNext.interactable = true;
	}
	public void MOVE2Func()
	{
		iTween.MoveTo(Truck1.gameObject,iTween.Hash("x",-2800f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck2.gameObject,iTween.Hash("x",-2800f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck3.gameObject,iTween.Hash("x",0f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck4.gameObject,iTween.Hash("x",1100f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		btnPrev.interactable = true;
		btnNext.interactable = true;
	}
	public void MOVE3Func()
	{
		iTween.MoveTo(Truck1.gameObject,iTween.Hash("x",-2800f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck2.gameObject,iTween.Hash("x",-2800f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck3.gameObject,iTween.Hash("x",-2800f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		iTween.MoveTo(Truck4.gameObject,iTween.Hash("x",0f,"time",ItweenTime,"easetype",AllEaseType, "islocal", true));
		btnPrev.interactable = true;
		btnNext.interactable = false;
	}

	/// <summary>
	/// For indexes 1 to 3 it checks the price, deducts it and sets the flag. For example, 6200
	/// coins at index 1 leaves 1200 and sets "Truck2" to 1, while 4000 coins opens the store
	/// showing 4000 and changes nothing. At index 0 only the sound plays.
	/// </summary>
	public void UnlockTruck()
	{
		if (GlobalData.isSound) {
			AllAdsScript.Instance.PlaySounds (AllAdsScript.Instance.ClickSound);    
		}

		if (moveIndx == 1) 
		{
			if (PlayerPrefs.GetInt ("TotalMoney") >= 5000) {
				PlayerPrefs.SetInt ("TotalMoney", PlayerPrefs.GetInt ("TotalMoney") - 5000);
				PlayerPrefs.SetInt ("Truck2", 1);

				Selectbtn.SetActive (true);
				BuyCoinBtn.SetActive (false);
				Lock_img.SetActive (false);
			} else {
				// This relies on FirstScene.Instance, which is assigned in FirstScene.Start, and
				// on its StoreScreen object being reachable in this scene.
				FirstScene.Instance.StoreScreen.SetActive (true);
				FirstScene.Instance.CollectedCoinTxt.text = PlayerPrefs.GetInt ("TotalMoney").ToString ();
			}

		} 
		else if (moveIndx == 2)
		{
			if (PlayerPrefs.GetInt ("TotalMoney") >= 8000) {
				PlayerPrefs.SetInt ("TotalMoney", PlayerPrefs.GetInt ("TotalMoney") - 8000);
				PlayerPrefs.SetInt ("Truck3", 1);


				Selectbtn.SetActive (true);
				BuyCoinBtn.SetActive (false);
				Lock_img.SetActive (false);
			} 
			else {
				FirstScene.Instance.StoreScreen.SetActive (true);
				FirstScene.Instance.CollectedCoinTxt.text = PlayerPrefs.GetInt ("TotalMoney").ToString ();
			}
		}
		else if (moveIndx == 3)
		{
			if (PlayerPrefs.GetInt ("TotalMoney") >= 10000) {
				PlayerPrefs.SetInt ("TotalMoney", PlayerPrefs.GetInt ("TotalMoney") - 10000);
				PlayerPrefs.SetInt ("Truck4", 1);


				Selectbtn.SetActive (true);
				BuyCoinBtn.SetActive (false);
				Lock_img.SetActive (false);
			} 
			else {
				FirstScene.Instance.StoreScreen.SetActive (true);
				FirstScene.Instance.CollectedCoinTxt.text = PlayerPrefs.GetInt ("TotalMoney").ToString ();
			}
		}

	}
	public void OnPLusClicked()
	{
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false, true, false, false);
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		FirstScene.Instance.StoreScreen.SetActive(true);
	}

	/// <summary>
	/// Maps the 0-based moveIndx to the 1-based GlobalData.iTruck that PlayScript uses as
	/// Trucks[iTruck - 1]. Lock state is not rechecked here, because Update hides Selectbtn for
	/// locked trucks.
	/// </summary>
	public void OnSelect()
	{

		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		if (moveIndx == 0) {
			GlobalData.iTruck = 1;
		} 
		else if (moveIndx == 1) {
			GlobalData.iTruck = 2;
		}  
		else if (moveIndx == 2) {
			GlobalData.iTruck = 3;
		}  
		else if (moveIndx == 3) {
			GlobalData.iTruck = 4;
		}  
		Loading.SetActive (true);
		// Build index 3 loads asynchronously, and the Loading overlay stays up until the scene
		// switches.
		Application.LoadLevelAsync (3);

	}

	public void btnBackClick()
	{
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false, true, false, false);
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Loading.SetActive (true);
		Application.LoadLevelAsync (1);
	}
	public void MoreClick()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Application.OpenURL (GlobalData.MoreGame);
	}

	/// <summary>
	/// Waits 0.6 seconds after Start, then makes the same ad call that btnBackClick and
	/// OnPLusClicked make.
	/// </summary>
	IEnumerator ADS()
	{
		yield return new WaitForSeconds (0.6f);
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false, true, false, false);
	}

}
