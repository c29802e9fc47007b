// The start: it does Unity's part for the game's scripts and no more. It registers the five scenes by
// build index, built in code as the scene files would hold them, loads scene 0, and reads a
// player's actions from standard input, one a line, until the end of input (see README.md).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Game {

	static readonly string[] SceneNames = { "Splash", "Main menu", "Truck selection", "Level selection", "Level" };

	public static void Main ()
	{
		Start ();
		string Line;
		while ((Line = Console.ReadLine ()) != null) {
			Do (Line);
		}
		// Unity writes PlayerPrefs when the game quits.
		PlayerPrefs.Save ();
	}

	public static void Start ()
	{
		PlayerLoop.Reset ();
		PlayerLoop.scenes [0] = Splash;
		PlayerLoop.scenes [1] = MainMenu;
		PlayerLoop.scenes [2] = TruckSelection;
		PlayerLoop.scenes [3] = LevelSelection;
		PlayerLoop.scenes [4] = Level;
		PlayerLoop.Load (0);
	}

	/// <summary>One player's action; a tap, a joystick move or a touch takes one frame.</summary>
	public static void Do (string Line)
	{
		try {
			Act (Line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		} catch (Exception) {
			Console.WriteLine ("cannot: " + Line);
		}
	}

	static void Act (string[] Words)
	{
		switch (Words.FirstOrDefault ()) {
		case null:
			return;
		case "wait":
			for (int i = (int)Math.Round (Number (Words [1]) * PlayerLoop.FramesPerSecond); i > 0; i--) {
				PlayerLoop.Frame ();
			}
			return;
		case "screen":
			Show ();
			return;
		case "offline":
		case "online":
			Application.internetReachability = Words [0] == "online" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			return;
		case "axis":
			CrossPlatformInputManager.SetAxis (Words [1], Number (Words [2]));
			break;
		case "touch":
		case "leave":
			var Other = new GameObject (Words [2]) { tag = Words [2] };
			Other.SetActive (false);
			PlayerLoop.Send (Find (Words [1]), Words [0] == "touch" ? "OnTriggerEnter" : "OnTriggerExit", Other.AddComponent<Collider> ());
			break;
		default:
			Tap (Words);
			break;
		}
		PlayerLoop.Frame ();
	}

	/// <summary>A tap on the button bound to Type.Method of the active script of that type.</summary>
	static void Tap (string[] Words)
	{
		string[] Names = Words [0].Split ('.');
		MonoBehaviour Script = PlayerLoop.Objects (true).SelectMany (Object => Object.components.OfType<MonoBehaviour> ()).FirstOrDefault (Each => Each.GetType ().Name == Names [0]);
		MethodInfo Method = Script.GetType ().GetMethod (Names [1]);
		object[] Args = Method.GetParameters ().Select (Parameter => Parameter.ParameterType == typeof (GameObject)
			? Find (Words [1]) : Convert.ChangeType (Words [1], Parameter.ParameterType, CultureInfo.InvariantCulture)).ToArray ();
		PlayerLoop.Call (Script, Method.Name, Args);
	}

	static float Number (string Word)
	{
		return float.Parse (Word, CultureInfo.InvariantCulture);
	}

	static GameObject Find (string Name)
	{
		return PlayerLoop.Objects (true).FirstOrDefault (Object => Object.name == Name);
	}

	/// <summary>What a player would see, then the game's state.</summary>
	static void Show ()
	{
		Console.WriteLine ("scene " + Application.loadedLevel + ": " + SceneNames [Application.loadedLevel]);
		foreach (GameObject Root in PlayerLoop.roots) {
			Show (Root, "  ");
		}
		if (GUI.label != null) {
			Console.WriteLine ("GUI label: " + GUI.label);
		}
		Console.WriteLine ("GlobalData:" + string.Concat (typeof (GlobalData).GetFields ().Where (Field => !Field.IsLiteral).Select (Field => " " + Field.Name + "=" + Field.GetValue (null))));
		Console.WriteLine ("steering: accelerometer=" + RCC_Settings.Instance.useAccelerometerForSteering + " wheel=" + RCC_Settings.Instance.useSteeringWheelForSteering);
		Console.WriteLine ("PlayerPrefs:" + string.Concat (PlayerPrefs.saved.Select (Pair => " " + Pair.Key + "=" + Pair.Value)));
	}

	static void Show (GameObject Object, string Indent)
	{
		if (!Object.activeSelf) {
			return;
		}
		string Line = Indent + Object.name;
		foreach (Component Each in Object.components) {
			Line += Each switch {
				Text Label => " \"" + Label.text + "\"",
				Button Pressable when !Pressable.interactable => " [disabled]",
				Image Picture => (Picture.enabled ? "" : " [hidden]") + (Picture.sprite == null ? "" : " sprite=" + Picture.sprite.name),
				Animation Clips when Clips.playing != null => " playing=" + Clips.playing,
				_ => ""
			};
		}
		if (Math.Round (Object.transform.localPosition.x, 2) != 0) {
			Line += " x=" + Object.transform.localPosition.x.ToString ("0.##", CultureInfo.InvariantCulture);
		}
		Console.WriteLine (Line);
		foreach (Transform Child in Object.transform.children) {
			Show (Child.gameObject, Indent + "  ");
		}
	}

	static GameObject Obj (string Name, GameObject Parent = null, bool Active = true)
	{
		var Made = new GameObject (Name);
		if (Parent != null) {
			Made.transform.parent = Parent.transform;
		}
		Made.SetActive (Active);
		return Made;
	}

	/// <summary>
	/// Gives each unset GameObject or component field of the script its own child object named after
	/// the field, and each unset clip or sprite a blank one of that name.
	/// </summary>
	static T Wire<T> (T Script) where T : Component
	{
		foreach (FieldInfo Field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
			if (Field.GetValue (Script) != null || !typeof (UnityEngine.Object).IsAssignableFrom (Field.FieldType)) {
				continue;
			}
			if (Field.FieldType == typeof (GameObject)) {
				Field.SetValue (Script, Obj (Field.Name, Script.gameObject));
			} else if (typeof (Component).IsAssignableFrom (Field.FieldType)) {
				Field.SetValue (Script, Obj (Field.Name, Script.gameObject).AddComponent (Field.FieldType));
			} else {
				var Art = (UnityEngine.Object)Activator.CreateInstance (Field.FieldType);
				Art.name = Field.Name;
				Field.SetValue (Script, Art);
			}
		}
		return Script;
	}

	/// <summary>The root kept for the whole run: sounds, ads, the store and no-internet screens.</summary>
	static void Splash ()
	{
		var Root = Obj ("AllAds");
		Root.AddComponent<AudioSource> ();
		Wire (Root.AddComponent<AllAdsScript> ()).NoInternetScreen.SetActive (false);
		FirstScene First = Wire (Root.AddComponent<FirstScene> ());
		First.StoreScreen.SetActive (false);
		First.CollectedCoinTxt.transform.parent = First.StoreScreen.transform;
		Obj ("WatchVideo", First.StoreScreen);
	}

	static void MainMenu ()
	{
		Wire (Obj ("MainMenu").AddComponent<MainScript> ()).btnSound.AddComponent<Image> ();
	}

	/// <summary>The camera eases to the anchor of the chosen truck, 10 apart along x.</summary>
	static void TruckSelection ()
	{
		var Anchors = Obj ("Cars");
		CarSelection Selection = Obj ("Camera").AddComponent<CarSelection> ();
		for (int i = 0; i < 4; i++) {
			Selection.Cars.Add (Obj ("Anchor" + (i + 1), Anchors).transform);
			Selection.Cars [i].position = new Vector3 (10 * i, 0, 0);
		}
		Wire (Selection).TruckBuyCoinTxt.transform.parent = Selection.BuyCoinBtn.transform;
	}

	static void LevelSelection ()
	{
		LevelScript Levels = Wire (Obj ("LevelSelection").AddComponent<LevelScript> ());
		for (int i = 0; i < 16; i++) {
			var Level = Obj ("Level" + (i + 1), i < 8 ? Levels.Panal1 : Levels.Panal2);
			Levels.LevelBtnObj.Add (Level.AddComponent<Button> ());
			Levels.LockObj.Add (Obj ("Lock", Level).AddComponent<Image> ());
		}
	}

	/// <summary>
	/// The runner with its model and on-foot screens; the car, inactive until the player gets in;
	/// 16 levels of plain data: level n lasts 45 + 15n s, pays 400 + 100n and has 2 + (n - 1) / 4 goal
	/// points, Goal1 on.
	/// </summary>
	static void Level ()
	{
		var Runner = Obj ("Player");
		Runner.AddComponent<Rigidbody> ();
		var Control = Runner.AddComponent<PlayerControl> ();
		Control.speed = 5;
		Control.turnSmooth = 10;
		Wire (Runner.AddComponent<playerControllerMain> ());
		var Model = Obj ("Model", Runner);
		Model.AddComponent<Animation> ();
		Model.AddComponent<Play_animations> ();

		Control.Player_Run = Runner;
		Control.Player_Car = Obj ("Player_Car", null, false);
		PlayScript Play = Wire (Control.Player_Car.AddComponent<PlayScript> ());
		Play.CanvasPause.SetActive (false);
		for (int i = 0; i < 4; i++) {
			Play.Trucks.Add (Obj ("Truck" + (i + 1), Control.Player_Car, false));
			Play.Trucks [i].tag = "Player";
			Play.Trucks [i].AddComponent<Rigidbody> ();
			Play.Trucks [i].AddComponent<RCC_CarControllerV3> ();
		}

		GameObject Points = Obj ("PlayerStartPoints"), Levels = Obj ("Levels"), RunnerLevels = Obj ("Player_Lvl");
		for (int i = 0; i < 16; i++) {
			Control.PlayerStartPoints.Add (Obj ("Start" + (i + 1), Points));
			Control.PlayerStartPoints [i].transform.position = new Vector3 (0, 0, 50 * i);
			Control.Player_Lvl.Add (Obj ("Player_Lvl" + (i + 1), RunnerLevels, false));
			Play.Levels.Add (Obj ("Level" + (i + 1), Levels, false));
			Play.LevelTimes.Add (60 + 15 * i);
			Play.Mission_Reward.Add (500 + 100 * i);
			Play.Lv_Obj_txt_list.Add (2 + i / 4);
			for (int Goal = 1; Goal <= Play.Lv_Obj_txt_list [i]; Goal++) {
				Obj ("Goal" + Goal, Play.Levels [i]).AddComponent<GoalScript> ();
			}
		}
		Wire (Control);
		Obj ("FPS").AddComponent<FPS> ();
	}
}
