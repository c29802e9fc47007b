/*
 * Runs one level in the gameplay scene, using GlobalData.LevelNo and iTruck as 1-based indexes
 * into parallel lists. Awake's coroutine enables the chosen truck at once and the chosen level
 * object after 0.1 seconds. While GlobalData.IsTime is true, Update counts timeLeft down, and it
 * starts completion once Lv_Obj_Int reaches the level's target. Completion, timeout and pause all
 * stop the clock, make the car's rigidbody kinematic and queue an ad; completion also pays the
 * reward and advances "LevelNames".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.UI;

public class PlayScript : MonoBehaviour {

	public static PlayScript Instance;

	public GameObject CanvasStart, CanvasMsg, CanvasPause, CanvasComplete, CanvasTimesUp;
	/// <summary>
	/// Levels, LevelTimes, Mission_Reward and Lv_Obj_txt_list are parallel lists indexed by LevelNo
	/// - 1 and must cover every level number that can be reached.
	/// </summary>
	public List<GameObject> Levels = new List<GameObject>();
	// Truck1..Truck4, in CarSelection's order; only the chosen one (GlobalData.iTruck) is enabled.
	public List<GameObject> Trucks = new List<GameObject>();
	public List<float> LevelTimes = new List<float>();

	public List<int> Mission_Reward = new List<int> ();
	public List<int> Lv_Obj_txt_list = new List<int>();

	/// <summary>
	/// The countdown in seconds, loaded from LevelTimes and reduced in Update only while IsTime is
	/// true.
	/// </summary>
	public float timeLeft;
	public float timeLeft0;
	public Image Bar_0;
	public Text Time_txt,Coin_txt,life_txt,Lv_Obj_txt;
	public int Lv_Obj_Int;

	public void Awake ()
	{
		// Awake runs before Start, so the level is set up before the canvases are shown and before
		// Instance is assigned.
		StartCoroutine (SetLevelsNValusFunc());
	}

	void Start () 
	{
		Instance = this;
		Lv_Obj_Int = 0;

		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;

		CanvasStart.SetActive (true);
		CanvasMsg.SetActive (true);
		CanvasComplete.SetActive (false);
		CanvasTimesUp.SetActive (false);

	}

	public void OnMsgClick()
	{
		GlobalData.IsTime = true;
		CanvasMsg.SetActive (false);
	}

	IEnumerator SetLevelsNValusFunc ()
	{
		// LevelNo 3 reads LevelTimes[2]. Every level object is disabled first, so only the chosen
		// one becomes active after the delay.
		timeLeft = LevelTimes [GlobalData.LevelNo - 1];
		for (int i = 0; i < Levels.Count; i++) {
			Levels [i].SetActive (false);
		}
		Trucks [GlobalData.iTruck - 1].SetActive (true);
		yield return new WaitForSeconds (.1f);
		Levels [GlobalData.LevelNo - 1].SetActive (true);
		print ("LEVEL No = " + GlobalData.LevelNo);
	}

	void Update () 
	{
		Coin_txt.text = PlayerPrefs.GetInt ("TotalMoney").ToString ();
		Lv_Obj_txt.text = Lv_Obj_Int + "/" +  Lv_Obj_txt_list [GlobalData.LevelNo - 1];
		if (Lv_Obj_txt_list [GlobalData.LevelNo - 1] == Lv_Obj_Int)
		{
			StartCoroutine (complete ());
			// The counter resets as soon as completion starts. Otherwise the equality would hold
			// on every following frame and start a new completion coroutine each time.
			Lv_Obj_Int = 0;
		}

		if (GlobalData.IsTime) {
			if (timeLeft > 0) {
				timeLeft -= 1 * Time.deltaTime;

				// For example, timeLeft 125.4 gives minutes "2" and seconds "5.40", shown as
				// "2.5.40".
				string minutes = ((int)timeLeft / 60).ToString ();
				string seconds = (timeLeft % 60).ToString ("f2");

				Time_txt.text = minutes + "." + seconds;
			} else if (timeLeft <= 0) {
				// OutOfTime clears IsTime, so this branch runs once rather than every frame.
				OutOfTime ();
			}

		}
	}

	IEnumerator complete()
	{
		yield return new WaitForSeconds (.7f);
		CanvasComplete.SetActive (true);
		GlobalData.IsTime = false;

		RCC_CarControllerV3.Instance.rigid.isKinematic = true;

		PlayerPrefs.SetInt ("TotalMoney", PlayerPrefs.GetInt ("TotalMoney") + Mission_Reward [GlobalData.LevelNo - 1]);
		print ("====== TotalMoney " + PlayerPrefs.GetInt ("TotalMoney"));

		StartCoroutine (AdvtDelayAfter ());

		// Progress advances only when the finished level is the furthest unlocked one. With
		// "LevelNames" at 2, clearing level 3 sets it to 3 and opens level 4, while replaying
		// level 1 leaves it unchanged.
		if (GlobalData.LevelNo - 1 >= PlayerPrefs.GetInt ("LevelNames")) 
		{
			PlayerPrefs.SetInt ("LevelNames", (PlayerPrefs.GetInt ("LevelNames") + 1));
			PlayerPrefs.Save ();
		}
	}

	public void OutOfTime()
	{
		CanvasTimesUp.SetActive (true);
		GlobalData.IsTime = false;
		RCC_CarControllerV3.Instance.rigid.isKinematic = true;
		StartCoroutine (AdvtDelayAfter ());
	}


	public void OnPause()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		GlobalData.IsTime = false;
		CanvasPause.SetActive (true);
		RCC_CarControllerV3.Instance.rigid.isKinematic = true;
		StartCoroutine (AdvtDelayAfter ());
	}

	public void OnResumeClick()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		GlobalData.IsTime = true;
		CanvasPause.SetActive (false);
		// This undoes OnPause: the clock runs again and the car's rigidbody is no longer
		// kinematic.
		RCC_CarControllerV3.Instance.rigid.isKinematic = false;
	}

	public void OnBTN()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);

		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = false;

	}
	public void OnSteer()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);

		RCC_Settings.Instance.useAccelerometerForSteering = false;
		RCC_Settings.Instance.useSteeringWheelForSteering = true;

	}
	public void ONRETRY_Click()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		// Reloads the current scene, so Awake and Start set the level up again from GlobalData.
		Application.LoadLevelAsync(Application.loadedLevel);
	}

	public void OnNext_Click()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);

		GlobalData.LevelNo++;
		GlobalData.IsTime = false;

		// Past level 16 the game returns to scene 1; otherwise the scene reloads with the next
		// level. IsTime is cleared so the clock waits for OnMsgClick.
		if (GlobalData.LevelNo > 16) {
			Application.LoadLevelAsync (1);
		} else {
			Application.LoadLevelAsync (Application.loadedLevel);
		}
	}

	public void OnLevel()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);

		Application.LoadLevelAsync (3);
	}

	public void OnHome()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Application.LoadLevelAsync (1);
	}

	public void OnMore()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Application.OpenURL (GlobalData.MoreGame);
	}

	public void OnRate()
	{
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Application.OpenURL (GlobalData.LikeGame);

	}

	/// <summary>
	/// All three stop paths (complete, OutOfTime and OnPause) share this 1.3-second delay before
	/// requesting an ad.
	/// </summary>
	IEnumerator AdvtDelayAfter()
	{
		yield return new WaitForSeconds (1.3f);
		AllAdsScript.Instance.ShowAllAdsFunc (AdPosition.Bottom, false, true, false, false);
		print ("********  AdvtDelayAfter GOOGLE ADD");
	}
}
