/*
 * Static state carried across scene loads: the chosen level (1-based), the chosen truck (1 to 4),
 * the timer flag PlayScript reads, the sound toggle and the store link constants.
 */
using UnityEngine;

public class GlobalData {

	public static int LevelNo = 1;
	public static int iTruck = 1;
	public static bool IsTime;
	public static bool isSound = true;

	public const string MoreGame = "https://play.google.com/store/apps/developer?id=Obmelio+Game";
	public const string LikeGame = "https://play.google.com/store/apps/details?id=com.example.truckgame";

	public static bool Walk;
	public static bool Run;
	public static bool Idle;
	public static bool Jump;
}
