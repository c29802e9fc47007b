/*
 * Plays the game end to end through Game.Do, with the same line commands the console program
 * reads, and checks what it prints and what the screen dump shows. The constructor returns every
 * piece of static state to a first launch and rebuilds scene 0. Play captures standard output for
 * a batch of commands, and Screen turns the "screen" dump into trimmed lines. The To... helpers
 * chain the taps that walk from the splash to a scene. A tap, touch or axis move runs one frame of
 * 1/60 s, and "wait s" runs round(s × 60) frames, so the timings asserted here are counts of
 * frames.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

// The engine's state is static and shared: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Each test starts a new game and plays it through the example's commands, as a player does.</summary>
public class GameTests {

	/// <summary>
	/// xUnit builds a new instance for each test, so this runs before every test. The engine,
	/// GlobalData, the axes and PlayerPrefs are all static and would otherwise carry over from the
	/// previous test.
	/// </summary>
	public GameTests ()
	{
		// Replacing the dictionary also means PlayerPrefs.txt is never read during a test, because
		// saved only loads the file while its dictionary is null. Nothing here calls Save, so the
		// file is not written either.
		PlayerPrefs.DeleteAll ();
		GlobalData.LevelNo = 1;
		GlobalData.iTruck = 1;
		GlobalData.IsTime = false;
		GlobalData.isSound = true;
		GlobalData.Walk = GlobalData.Run = GlobalData.Idle = GlobalData.Jump = false;
		CrossPlatformInputManager.SetAxis ("Horizontal", 0);
		// Start resets the player loop and builds scene 0 without running a frame. A test can
		// therefore still set PlayerPrefs or GlobalData before its first command, and the scripts'
		// Awake and Start will see those values.
		Game.Start ();
	}

	/// <summary>What the commands print on standard output.</summary>
	static string Play (params string[] Commands)
	{
		// Each call gets a new writer, so the returned text holds only these commands' output;
		// Console.Out is left pointing at this writer afterwards.
		var Output = new StringWriter ();
		Console.SetOut (Output);
		foreach (string Command in Commands) {
			// A command that throws shows up as a "cannot:" line in this output, not as a test
			// failure.
			Game.Do (Command);
		}
		return Output.ToString ();
	}

	/// <summary>The screen's lines, trimmed.</summary>
	static string[] Screen ()
	{
		// Trimming drops the indent that shows nesting, so an array Contains matches a whole line
		// (a name plus its shown fields) at any depth. An inactive object and everything under it
		// print no line at all.
		return Play ("screen").Split ('\n').Select (Line => Line.Trim ()).ToArray ();
	}

	static void ToTruckSelection ()
	{
		// wait 0.1 is 6 frames, which the first test shows is enough for the splash to reach the
		// main menu; wait 1 is 60 frames after the tap.
		Play ("wait 0.1", "MainScript.OnPlay", "wait 1");
	}

	static void ToLevel (int Level)
	{
		ToTruckSelection ();
		Play ("CarSelection.OnSelect", "wait 0.1", "LevelScript.OnLevels " + Level, "wait 0.2");
	}

	static void IntoCar ()
	{
		ToLevel (1);
		// The touch puts the runner beside the car, which the on-foot test checks by the Btn_Car
		// line, and the tap then gets in.
		Play ("touch Player Lvl_Car_1", "PlayerControl.Pl_Car_Click", "wait 0.2");
	}

	[Fact]
	public void FirstLaunchSeedsOnlyMissingProgressPlaysMusicAndOpensMainMenu ()
	{
		PlayerPrefs.SetInt ("Truck2", 1);
		// Truck2 is set before any frame runs, so the seeding during this wait must leave it at 1
		// while adding the missing keys.
		string Output = Play ("wait 0.1");
		string[] Shown = Screen ();

		Assert.Contains ("sound: BgSound", Output);
		Assert.Contains ("scene 1: Main menu", Shown);
		// Truck2 leads the line because it was stored first; the seeded keys follow it.
		Assert.Contains ("PlayerPrefs: Truck2=1 LevelNames=0 TotalMoney=1000 Truck3=0 Truck4=0", Shown);
	}

	[Fact]
	public void MainMenuShowsAnAdAndItsButtonsOpenPages ()
	{
		Assert.Contains ("ad: interstitial", Play ("wait 0.1"));
		Assert.Contains ("url: " + GlobalData.MoreGame, Play ("MainScript.MoreClick"));
		Assert.Contains ("url: " + GlobalData.LikeGame, Play ("MainScript.RateUsClick"));
		Play ("MainScript.OnPlay");
		Assert.Contains ("scene 2: Truck selection", Screen ());
	}

	[Fact]
	public void SoundButtonTurnsTheIconAndTheSoundOffAndOnAgain ()
	{
		Play ("wait 0.1", "MainScript.Sound_click");
		// The dump prints a sprite's name, and Wire names each blank sprite after its field, so
		// this line tells which sprite is on the button.
		Assert.Contains ("btnSound sprite=imgSoundOff", Screen ());
		Assert.False (GlobalData.isSound);
		Assert.DoesNotContain ("sound:", Play ("MainScript.OnPlay"));

		Play ("CarSelection.btnBackClick", "MainScript.Sound_click");
		Assert.Contains ("btnSound sprite=imgSoundOn", Screen ());
		Assert.Contains ("sound: ClickSound", Play ("MainScript.OnPlay"));
	}

	[Fact]
	public void TruckSelectionSlidesToEachTruckAndDisablesTheArrowAtEachEnd ()
	{
		ToTruckSelection ();
		Assert.Contains ("btnPrev [disabled]", Screen ());

		// Three taps reach the fourth truck; wait 3 (180 frames) lets the eases run, and an iTween
		// move lands exactly on its target once its time is up.
		Play ("CarSelection.NextButton", "CarSelection.NextButton", "CarSelection.NextButton", "wait 3");
		string[] Shown = Screen ();
		// The anchors sit 10 apart starting at x=0, so the fourth is at 30. The dump prints x only
		// when it rounds to a non-zero value, which is why the camera back at the first anchor
		// shows below as plain "Camera".
		Assert.Contains ("Camera x=30", Shown);
		Assert.Contains ("Truck3 x=-2800", Shown);
		Assert.Contains ("Truck4", Shown);
		Assert.Contains ("btnNext [disabled]", Shown);
		Assert.Contains ("Coin_text \"1000\"", Shown);
		Assert.Contains ("Lock_img", Shown);

		Play ("CarSelection.Prev", "CarSelection.Prev", "CarSelection.Prev", "wait 3");
		Shown = Screen ();
		Assert.Contains ("Camera", Shown);
		Assert.Contains ("Truck2 x=1100", Shown);
		Assert.Contains ("btnPrev [disabled]", Shown);
		Assert.Contains ("Selectbtn", Shown);
	}

	[Theory]
	[InlineData (1, 5000)]
	[InlineData (2, 8000)]
	[InlineData (3, 10000)]
	public void ATruckCostsItsPriceAndShortOfCoinsOpensTheStore (int Index, int Price)
	{
		// This leaves the player one coin short, so the unlock must open the store and leave the
		// coins as they were.
		PlayerPrefs.SetInt ("TotalMoney", Price - 1);
		ToTruckSelection ();
		for (int i = 0; i < Index; i++) {
			Play ("CarSelection.NextButton");
		}
		// After Index taps the shown truck is number Index+1, since the first is Truck1; Index 1
		// is Truck2 at 5000.
		Assert.Contains ("TruckBuyCoinTxt \"" + Price + "\"", Screen ());

		Play ("CarSelection.UnlockTruck");
		Assert.Contains ("CollectedCoinTxt \"" + (Price - 1) + "\"", Screen ());
		Assert.Equal (Price - 1, PlayerPrefs.GetInt ("TotalMoney"));

		// This is one coin over the price, so exactly 1 is left after the purchase.
		PlayerPrefs.SetInt ("TotalMoney", Price + 1);
		Play ("FirstScene.AllScreenCloseFunc StoreScreen", "CarSelection.UnlockTruck");
		string[] Shown = Screen ();
		Assert.Contains ("Selectbtn", Shown);
		Assert.DoesNotContain ("Lock_img", Shown);
		Assert.Equal (1, PlayerPrefs.GetInt ("Truck" + (Index + 1)));
		Assert.Equal (1, PlayerPrefs.GetInt ("TotalMoney"));
	}

	[Fact]
	public void SelectIsShownForUnlockedTrucksAndGoesToLevelSelectionWithThatTruck ()
	{
		PlayerPrefs.SetInt ("Truck3", 1);
		ToTruckSelection ();
		Play ("CarSelection.NextButton");
		Assert.DoesNotContain ("Selectbtn", Screen ());

		Play ("CarSelection.NextButton", "CarSelection.OnSelect");
		Assert.Contains ("scene 3: Level selection", Screen ());
		Assert.Equal (3, GlobalData.iTruck);

		Play ("LevelScript.OnBack", "CarSelection.btnBackClick");
		Assert.Contains ("scene 1: Main menu", Screen ());
	}

	[Fact]
	public void StoreAsksForAVideoOnlineElseShowsNoInternetAndItsScreensClose ()
	{
		ToTruckSelection ();
		Play ("CarSelection.OnPLusClicked");
		Assert.Contains ("WatchVideo", Screen ());
		// The tap passes the WatchVideo object itself as the GameObject argument, found by name
		// among active objects.
		Assert.Contains ("ad: rewarded video", Play ("FirstScene.WatchVideoFunc WatchVideo"));
		Assert.DoesNotContain ("WatchVideo", Screen ());

		Play ("FirstScene.AllScreenCloseFunc StoreScreen", "CarSelection.OnPLusClicked", "offline");
		// offline sets Application.internetReachability to NotReachable without running a frame.
		Assert.DoesNotContain ("ad: rewarded video", Play ("FirstScene.WatchVideoFunc StoreScreen"));
		Assert.Contains ("NoInternetScreen", Screen ());

		Play ("FirstScene.AllScreenCloseFunc NoInternetScreen", "FirstScene.AllScreenCloseFunc StoreScreen");
		string[] Shown = Screen ();
		Assert.DoesNotContain ("NoInternetScreen", Shown);
		Assert.DoesNotContain ("StoreScreen", Shown);
	}

	[Fact]
	public void LevelSelectionLocksAboveTheHighestUnlockedLevelSlidesAndOpensALevel ()
	{
		PlayerPrefs.SetInt ("LevelNames", 2);
		ToTruckSelection ();
		Play ("CarSelection.OnSelect", "wait 1");
		string[] Shown = Screen ();
		// A button prints [disabled] only when it is not interactable, so the plain Level3 line
		// means that level can be tapped.
		Assert.Contains ("Level3", Shown);
		Assert.Contains ("Level4 [disabled]", Shown);

		Play ("LevelScript.NextButton", "wait 1");
		Shown = Screen ();
		Assert.Contains ("Panal1 x=-800", Shown);
		Assert.Contains ("Panal2", Shown);

		Play ("LevelScript.OnLevels 3");
		Assert.Contains ("scene 4: Level", Screen ());
		Assert.Equal (3, GlobalData.LevelNo);
	}

	[Fact]
	public void OnFootTheRunnerMovesTheTimerRunsAndTheCarTakesItOver ()
	{
		ToLevel (1);
		// The level builder gives the runner speed 5, so 60 frames at full speed would cover 5
		// along x.
		Play ("axis Horizontal 1", "wait 1");
		Assert.Contains ("Time_txt \"\"", Screen ());
		GameObject Runner = PlayerLoop.Objects (true).First (Object => Object.name == "Player");
		Assert.True (Runner.transform.position.x > 4);
		// Facing +x, LookRotation takes atan2(1, 0) / 2 = π/4, giving y = sin(π/4) ≈ 0.707; a y
		// above 0.6 means the turn is nearly done.
		Assert.True (Runner.transform.rotation.y > 0.6f);

		Play ("PlayerControl.OnMsgClick", "wait 1");
		// The tap plus wait 1 run 61 frames, which is 1.0167 s at 1/60 s each.
		Assert.Contains ("Time_txt \"0.1.02\"", Screen ());

		// This checks exact equality: touching the car plays one sound and one vibration and
		// prints nothing else.
		Assert.Equal ("sound: LvlObg\nvibrate\n", Play ("touch Player Lvl_Car_1"));
		Assert.Contains ("Btn_Car", Screen ());
		Play ("leave Player Lvl_Car_1");
		Assert.DoesNotContain ("Btn_Car", Screen ());

		Play ("touch Player Lvl_Car_1", "PlayerControl.Pl_Car_Click");
		string[] Shown = Screen ();
		Assert.Contains ("Player_Car", Shown);
		// The lines are joined so the substring search covers every line; an active runner away
		// from x=0 would print "Player x=...".
		Assert.DoesNotContain ("Player x", string.Join ("\n", Shown));
		Assert.False (GlobalData.IsTime);
	}

	[Fact]
	public void OnFootPauseResumeRetryAndHome ()
	{
		ToLevel (1);
		Play ("PlayerControl.OnMsgClick", "PlayerControl.OnPause");
		Assert.Contains ("CanvasPause_Run", Screen ());
		Assert.False (GlobalData.IsTime);

		Play ("PlayerControl.OnResumeClick");
		Assert.DoesNotContain ("CanvasPause_Run", Screen ());
		Assert.True (GlobalData.IsTime);

		Play ("PlayerControl.OnMsgClick", "PlayerControl.ONRETRY_Click");
		Assert.Contains ("CanvasMsg_Run", Screen ());

		Play ("PlayerControl.OnHome");
		Assert.Contains ("scene 1: Main menu", Screen ());
	}

	[Fact]
	public void AnimationsFollowTheRequestsAndJumpReturnsToIdle ()
	{
		ToLevel (1);
		Play ("axis Horizontal 1", "wait 0.1");
		Assert.Contains ("Model playing=walk", Screen ());

		Play ("axis Horizontal 0");
		Assert.Contains ("Model playing=walk", Screen ());

		GlobalData.Run = true;
		Play ("wait 0.1");
		Assert.Contains ("Model playing=run", Screen ());

		GlobalData.Jump = true;
		Play ("wait 0.1");
		Assert.Contains ("Model playing=jump", Screen ());
		// wait 0.3 is 18 frames.
		Play ("wait 0.3");
		Assert.Contains ("Model playing=idle", Screen ());
	}

	[Fact]
	public void PlayerControllerMainShowsAndHidesTheCarAndTheBodiesAndItsTriggersOnlyLog ()
	{
		ToLevel (1);
		Play ("playerControllerMain.CarMain");
		string[] Shown = Screen ();
		Assert.Contains ("Car", Shown);
		Assert.DoesNotContain ("Body", Shown);

		Play ("playerControllerMain.PlayerBtn");
		Shown = Screen ();
		Assert.Contains ("Body", Shown);
		Assert.Contains ("Bodyplayer", Shown);

		Play ("playerControllerMain.CarBtn");
		Shown = Screen ();
		Assert.DoesNotContain ("Car", Shown);
		Assert.DoesNotContain ("Bodyplayer", Shown);

		Play ("playerControllerMain.PlayerBtn", "playerControllerMain.LuckBtn");
		Assert.DoesNotContain ("Body", Screen ());

		// The scripts' print writes to standard error, so this log gets its own writer while
		// standard output stays empty; the writer is not set back afterwards.
		var Log = new StringWriter ();
		Console.SetError (Log);
		Assert.Equal ("", Play ("touch Player Car01", "touch Player Car02"));
		Assert.Contains ("Car2\nCar3\n", Log.ToString ());
	}

	[Fact]
	public void DrivingCountsDownAfterTheStartMessageAndPausesStopTheCar ()
	{
		IntoCar ();
		Assert.Contains ("CanvasMsg", Screen ());
		Play ("PlayScript.OnMsgClick", "wait 1");
		// These are the same 61 frames as on foot, counted here off level 1's 60 s countdown (60 +
		// 15 × 0).
		Assert.Contains ("Time_txt \"0.58.98\"", Screen ());

		Play ("PlayScript.OnPause", "wait 1");
		Assert.Contains ("CanvasPause", Screen ());
		Assert.True (RCC_CarControllerV3.Instance.rigid.isKinematic);
		Assert.Contains ("Time_txt \"0.58.98\"", Screen ());

		Play ("PlayScript.OnResumeClick", "PlayScript.OnSteer");
		Assert.DoesNotContain ("CanvasPause", Screen ());
		Assert.False (RCC_CarControllerV3.Instance.rigid.isKinematic);
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering);
		Play ("PlayScript.OnBTN");
		Assert.False (RCC_Settings.Instance.useSteeringWheelForSteering);

		Assert.Contains ("url: " + GlobalData.MoreGame, Play ("PlayScript.OnMore"));
		Assert.Contains ("url: " + GlobalData.LikeGame, Play ("PlayScript.OnRate"));
		Play ("PlayScript.ONRETRY_Click");
		Assert.Contains ("CanvasMsg_Run", Screen ());
	}

	[Fact]
	public void ReachingEveryGoalCompletesTheLevelPaysAndOpensTheNext ()
	{
		IntoCar ();
		// The second touch of Goal1 finds nothing, because the first touch hid it and Find only
		// looks at active objects. That command therefore fails as a "cannot:" line before its
		// frame, so the goal counts once. Level 1 has 2 + 0 / 4 = 2 goals, so the text reads 2/2.
		Play ("PlayScript.OnMsgClick", "touch Goal1 Player", "touch Goal1 Player", "touch Goal2 Player");
		Assert.Contains ("Lv_Obj_txt \"2/2\"", Screen ());

		Play ("wait 1");
		Assert.Contains ("CanvasComplete", Screen ());
		// This is the 1000 seeded coins plus level 1's reward of 500 + 100 × 0.
		Assert.Equal (1500, PlayerPrefs.GetInt ("TotalMoney"));
		Play ("PlayScript.OnLevel", "wait 0.1");
		Assert.Contains ("Level2", Screen ());
	}

	[Theory]
	[InlineData (1)]
	[InlineData (15)]
	public void ReplayingALowerLevelPaysAgainAndUnlocksNothing (int Unlocked)
	{
		PlayerPrefs.SetInt ("LevelNames", Unlocked);
		IntoCar ();
		Play ("touch Goal1 Player", "touch Goal2 Player", "wait 1");
		Assert.Equal (1500, PlayerPrefs.GetInt ("TotalMoney"));
		Assert.Equal (Unlocked, PlayerPrefs.GetInt ("LevelNames"));
		Assert.Equal (1, GlobalData.LevelNo);

		Play ("PlayScript.OnNext_Click");
		Assert.Contains ("scene 4: Level", Screen ());
		Assert.Equal (2, GlobalData.LevelNo);
	}

	[Fact]
	public void TheTruckBoughtAndChosenIsTheOneDriven ()
	{
		PlayerPrefs.SetInt ("TotalMoney", 8000);
		ToTruckSelection ();
		Play ("CarSelection.NextButton", "CarSelection.NextButton", "CarSelection.UnlockTruck", "CarSelection.OnSelect", "wait 0.1", "LevelScript.OnLevels 1", "wait 0.2");
		Play ("touch Player Lvl_Car_1", "PlayerControl.Pl_Car_Click", "wait 0.2", "PlayScript.OnPause");
		string[] Shown = Screen ();
		Assert.Contains ("Truck3", Shown);
		Assert.DoesNotContain ("Truck1", Shown);
		Assert.DoesNotContain ("Truck4", Shown);
		// RCC_CarControllerV3.Instance holds the car woken last, and the trucks start inactive, so
		// its name shows which truck was switched on.
		Assert.Equal ("Truck3", RCC_CarControllerV3.Instance.gameObject.name);
		Assert.True (RCC_CarControllerV3.Instance.rigid.isKinematic);
	}

	[Fact]
	public void TimesUpWhenTheCountdownEndsAndStopsTheCar ()
	{
		IntoCar ();
		// wait 61 is 3660 frames, which runs past level 1's 60 s countdown.
		Play ("PlayScript.OnMsgClick", "wait 61");
		Assert.Contains ("CanvasTimesUp", Screen ());
		Assert.False (GlobalData.IsTime);
		Assert.True (RCC_CarControllerV3.Instance.rigid.isKinematic);

		Play ("PlayScript.OnHome");
		Assert.Contains ("scene 1: Main menu", Screen ());
	}

	[Fact]
	public void FpsShowsTheFrameTimeAndRate ()
	{
		ToLevel (1);
		Play ("wait 2");
		// One frame is 1000 / 60 = 16.67 ms, shown as 16.7, which is 60 frames per second.
		Assert.Contains ("GUI label: 16.7 ms (60 fps)", Screen ());
	}
}
