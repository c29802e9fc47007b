/*
 * Places the player at the current level's start point, moves it from cross-platform input axes,
 * and drives the HUD timer, coin count and the pause, retry and home buttons. Update reads input
 * each frame, and FixedUpdate turns the stored vector into rigidbody velocity while raising
 * GlobalData.Walk for the animation script. The timer runs only while GlobalData.IsTime is set,
 * which the message, pause, resume and car buttons toggle. Entering a trigger tagged Lvl_Car_1
 * shows the car button, which swaps the on-foot object for the car.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour {

	[HideInInspector] public float speed;
	[HideInInspector] public float turnSmooth;
	private Rigidbody m_rigidbody;
	private Transform m_transform;
	private Vector2 m_lookTarget;

	public static PlayerControl Instance;

    public GameObject Player_Run;
    public GameObject Player_Car;
    public GameObject Btn_Car;

	public GameObject CanvasPause_Run;
    public GameObject CanvasMsg_Run;
    public float timeLeft0;
	public Text Time_txt;
	public Text Coin_txt;
	public Quaternion LocalRotation;
	public List<GameObject> PlayerStartPoints = new List<GameObject>();
	public List<GameObject> Player_Lvl = new List<GameObject>();

	// Use this for initialization
	void Awake () 
	{
		// GlobalData.LevelNo is 1-based, so level 1 uses index 0; both lists need at least LevelNo
		// entries.
		LocalRotation = PlayerStartPoints[GlobalData.LevelNo-1].transform.rotation;
		transform.localRotation = LocalRotation;
		transform.position = PlayerStartPoints[GlobalData.LevelNo-1].transform.position ;
		Application.targetFrameRate = 60;
        Btn_Car.SetActive(false);

        CanvasPause_Run.SetActive(false);
        CanvasMsg_Run.SetActive(true);
        Player_Run.SetActive(true);
        Player_Car.SetActive(false);
        StartCoroutine(SetLevelsNValusFunc());
    }
	IEnumerator SetLevelsNValusFunc ()
    {
        for(int i = 0; i < Player_Lvl.Count; i++)
        {
            Player_Lvl[i].SetActive(false);
        }

        // Every level object stays hidden for 0.1 seconds before the current one is shown.
        yield return new WaitForSeconds(0.1f);

        Player_Lvl[GlobalData.LevelNo - 1].SetActive(true);
        print("LEVEL No = " + GlobalData.LevelNo);

    }
    public void OnMsgClick()
    {
        GlobalData.IsTime = true;
        CanvasMsg_Run.SetActive(false);
    }
	void Start () 
	{
		m_rigidbody = GetComponent<Rigidbody>();
		m_transform = this.transform;
	}
	
	// Update is called once per frame
	void Update () 
	{
		m_lookTarget = new Vector2(CrossPlatformInputManager.GetAxisRaw("Horizontal"), CrossPlatformInputManager.GetAxisRaw("Vertical"));

		if(m_lookTarget != Vector2.zero)
		{
			// Moving: no idle request, so the walk that FixedUpdate requests plays.
			GlobalData.Idle = false;
			// The lerp factor is turnSmooth times the frame time: a turnSmooth of 10 at 60 fps
			// moves about a sixth of the way toward the input direction each frame.
			m_transform.rotation = Quaternion.Lerp(m_transform.rotation, Quaternion.LookRotation(new Vector3(m_lookTarget.x, 0f, m_lookTarget.y)), turnSmooth * Time.deltaTime);
		}
		Coin_txt.text=PlayerPrefs.GetInt("TotalMoney").ToString();

		if (GlobalData.IsTime == true) {

			timeLeft0 += 1f * Time.deltaTime;
			// For example, 75.5 seconds gives 1.258 minutes, shown as 1, and 15.50 seconds, so the
			// text reads 1.15.50.
			float minutes = timeLeft0 / 60; //Divide timeLeft0 by sixty to get the minutes.
			float seconds = timeLeft0 % 60;//Use the euclidean division for the seconds.
			string strMinutes=((int)minutes).ToString();
			string strSeconds=seconds.ToString("f2");
			Time_txt.text =strMinutes+"."+strSeconds;
		}
	}

	void FixedUpdate()
	{
		if(m_lookTarget != Vector2.zero)
		{
			Vector3 velocity = new Vector3(m_lookTarget.x, 0f, m_lookTarget.y);
			// The vertical velocity is kept, so gravity and jumps still act.
			m_rigidbody.velocity = new Vector3 (velocity.x * speed, m_rigidbody.velocity.y, velocity.z * speed);

			GlobalData.Walk=true;
		}

	}
	void OnTriggerEnter(Collider other) {
        if (other.gameObject.tag == "Lvl_Car_1" )
        {
            AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.LvlObg);
            Handheld.Vibrate();
            Btn_Car.SetActive(true);
        }
    }

	void OnTriggerExit(Collider other) {
        if (other.gameObject.tag == "Lvl_Car_1" )
        {
            Btn_Car.SetActive(false);

        }
    }

    public void Pl_Car_Click()
    {
        Player_Run.SetActive(false);
        Player_Car.SetActive(true);
		GlobalData.IsTime=false;
    }
   public void OnPause()
    {
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		GlobalData.IsTime = false;
		CanvasPause_Run.SetActive(true);
	}

	public void OnResumeClick(){
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		GlobalData.IsTime = true;
		
		CanvasPause_Run.SetActive(false);
	}

	public void ONRETRY_Click()
	{
				AllAdsScript.Instance.PlaySounds (AllAdsScript.Instance.ClickSound);
				// Reloads the scene that is currently loaded, which restarts the level.
				Application.LoadLevelAsync (Application.loadedLevel);
	}

	public void OnHome(){
		AllAdsScript.Instance.PlaySounds(AllAdsScript.Instance.ClickSound);
		Application.LoadLevelAsync (1);
	}
}
