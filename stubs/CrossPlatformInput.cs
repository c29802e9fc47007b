// Stand-in for the standard assets' on-screen joystick input
// (UnityStandardAssets.CrossPlatformInput): axes that the joystick sets and the game reads.
using System.Collections.Generic;

namespace UnityStandardAssets.CrossPlatformInput {

	public static class CrossPlatformInputManager {
		static readonly Dictionary<string, float> Axes = new Dictionary<string, float> ();

		public static void SetAxis (string Name, float Value)
		{
			Axes [Name] = Value;
		}

		public static float GetAxisRaw (string Name)
		{
			return Axes.GetValueOrDefault (Name);
		}
	}
}
