// Stand-in for the Unity engine (UnityEngine), which does not run here: the members that the game's
// scripts call, plus the few that the example needs to play Unity's part (PlayerLoop). No rendering,
// no physics but rigidbodies moving by their velocity, no collision detection; a position or rotation
// is not composed with its parent's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		public static void DontDestroyOnLoad (GameObject Target)
		{
			Target.kept = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component> ();
		internal bool kept, destroyed;

		public GameObject (string Name)
		{
			name = Name;
			transform = new Transform { gameObject = this };
			PlayerLoop.roots.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool Value)
		{
			activeSelf = Value;
		}

		public Component AddComponent (Type ComponentType)
		{
			var Added = (Component)Activator.CreateInstance (ComponentType);
			Added.gameObject = this;
			components.Add (Added);
			return Added;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Transform : Component {
		Transform Parent;
		public readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = new Quaternion (0, 0, 0, 1);

		public Vector3 position { get { return localPosition; } set { localPosition = value; } }
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		public Transform parent {
			get { return Parent; }
			set {
				if (Parent == null) {
					PlayerLoop.roots.Remove (gameObject);
				} else {
					Parent.children.Remove (this);
				}
				Parent = value;
				if (value == null) {
					PlayerLoop.roots.Add (gameObject);
				} else {
					value.children.Add (this);
				}
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator Routine)
		{
			PlayerLoop.Step (this, Routine);
		}

		public static void print (object Message)
		{
			Console.Error.WriteLine (Message);
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
	}

	public class Collider : Component {
	}

	public class Animation : Behaviour {
		/// <summary>The clip last faded to, for the example's screen.</summary>
		public string playing;

		public void CrossFade (string Clip)
		{
			playing = Clip;
		}
	}

	public class AudioClip : Object {
	}

	public static class AudioListener {
		/// <summary>0 silences every AudioSource.</summary>
		public static float volume = 1;
	}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip Clip)
		{
			if (AudioListener.volume > 0) {
				Console.WriteLine ("sound: " + Clip.name);
			}
		}
	}

	public class Sprite : Object {
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute {
	}

	public record struct Vector2 (float x, float y) {
		public static Vector2 zero { get { return new Vector2 (0, 0); } }
	}

	public record struct Vector3 (float x, float y, float z) {
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			return new Vector3 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public record struct Quaternion (float x, float y, float z, float w) {
		/// <summary>Every caller looks along the ground: a turn about the up axis.</summary>
		public static Quaternion LookRotation (Vector3 forward)
		{
			double Half = Math.Atan2 (forward.x, forward.z) / 2;
			return new Quaternion (0, (float)Math.Sin (Half), 0, (float)Math.Cos (Half));
		}

		/// <summary>Blends along the shorter arc and normalizes.</summary>
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			float Sign = Dot (a, b) < 0 ? -1 : 1;
			var q = new Quaternion (a.x + (Sign * b.x - a.x) * t, a.y + (Sign * b.y - a.y) * t, a.z + (Sign * b.z - a.z) * t, a.w + (Sign * b.w - a.w) * t);
			float Length = (float)Math.Sqrt (Dot (q, q));
			return new Quaternion (q.x / Length, q.y / Length, q.z / Length, q.w / Length);
		}

		/// <summary>Turns at a constant rate along the shorter arc.</summary>
		public static Quaternion Slerp (Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp (t, 0f, 1f);
			float Cos = Math.Abs (Dot (a, b));
			if (Cos > 0.9995f) {
				return Lerp (a, b, t);
			}
			double Angle = Math.Acos (Cos);
			float Wa = (float)(Math.Sin ((1 - t) * Angle) / Math.Sin (Angle));
			float Wb = (float)(Math.Sin (t * Angle) / Math.Sin (Angle)) * (Dot (a, b) < 0 ? -1 : 1);
			return new Quaternion (a.x * Wa + b.x * Wb, a.y * Wa + b.y * Wb, a.z * Wa + b.z * Wb, a.w * Wa + b.w * Wb);
		}

		static float Dot (Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}
	}

	public record struct Color (float r, float g, float b, float a) {
		public static Color white => new Color (1f, 1f, 1f, 1f);
	}

	public record struct Rect (float x, float y, float width, float height);

	public enum TextAnchor { UpperLeft }

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public TextAnchor alignment;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState ();
	}

	public static class GUI {
		/// <summary>The label drawn in this frame's OnGUI, for the example's screen.</summary>
		public static string label;

		public static void Label (Rect position, string text, GUIStyle style)
		{
			label = text;
		}
	}

	public static class Screen {
		public static int width = 1280, height = 720;
	}

	public static class Time {
		public static float deltaTime { get { return 1f / PlayerLoop.FramesPerSecond; } }
	}

	public class WaitForSeconds {
		public readonly float seconds;

		public WaitForSeconds (float Seconds)
		{
			seconds = Seconds;
		}
	}

	public static class Handheld {
		public static void Vibrate ()
		{
			Console.WriteLine ("vibrate");
		}
	}

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static int targetFrameRate;
		public static int loadedLevel { get; internal set; }
		/// <summary>Set by the example's offline and online commands.</summary>
		public static NetworkReachability internetReachability;

		/// <summary>The scene switches at the end of this frame.</summary>
		public static void LoadLevelAsync (int Index)
		{
			PlayerLoop.pending = Index;
		}

		public static void OpenURL (string Url)
		{
			Console.WriteLine ("url: " + Url);
		}
	}

	/// <summary>
	/// Ints kept in a file beside the program: read at first use, written by Save, which the example
	/// calls when the game quits, as Unity does.
	/// </summary>
	public static class PlayerPrefs {
		static readonly string FilePath = Path.Combine (AppContext.BaseDirectory, "PlayerPrefs.txt");
		static Dictionary<string, int> Ints;

		public static Dictionary<string, int> saved {
			get {
				return Ints ??= File.Exists (FilePath)
					? File.ReadAllLines (FilePath).Select (Line => Line.Split ('=')).ToDictionary (Pair => Pair [0], Pair => int.Parse (Pair [1]))
					: new Dictionary<string, int> ();
			}
		}

		public static bool HasKey (string Key)
		{
			return saved.ContainsKey (Key);
		}

		public static int GetInt (string Key)
		{
			return saved.GetValueOrDefault (Key);
		}

		public static void SetInt (string Key, int Value)
		{
			saved [Key] = Value;
		}

		public static void DeleteAll ()
		{
			Ints = new Dictionary<string, int> ();
		}

		public static void Save ()
		{
			File.WriteAllLines (FilePath, saved.Select (Pair => Pair.Key + "=" + Pair.Value));
		}
	}

	/// <summary>
	/// Not Unity's API: the player loop that Unity runs, for the example. It holds the loaded scene's
	/// roots and the scene builders by build index, and runs frames of 1/60 s: Awake for each new
	/// script whose object is active in the hierarchy, Start, FixedUpdate, rigidbodies moving, Update,
	/// coroutines, LateUpdate, OnGUI; then a pending scene load. Messages are found by name, as
	/// Unity finds them, and an exception in one is logged, as Unity logs it.
	/// </summary>
	public static class PlayerLoop {
		public const int FramesPerSecond = 60;
		public static readonly List<GameObject> roots = new List<GameObject> ();
		public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		public static int frame;
		internal static int? pending;
		static readonly List<(MonoBehaviour Owner, IEnumerator Routine, int Frame)> Routines = new List<(MonoBehaviour, IEnumerator, int)> ();
		static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo> ();

		/// <summary>A new start of the game: nothing loaded, nothing kept.</summary>
		public static void Reset ()
		{
			roots.Clear ();
			Routines.Clear ();
			frame = 0;
			pending = null;
			AudioListener.volume = 1;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		/// <summary>Every root not kept by DontDestroyOnLoad goes, then the scene is built.</summary>
		public static void Load (int Index)
		{
			foreach (GameObject Root in roots.Where (Root => !Root.kept).ToList ()) {
				Root.destroyed = true;
				roots.Remove (Root);
			}
			Application.loadedLevel = Index;
			scenes [Index] ();
		}

		/// <summary>Each object of the loaded scene, parents first; only those active in the hierarchy if asked.</summary>
		public static IEnumerable<GameObject> Objects (bool ActiveOnly)
		{
			var Stack = new Stack<GameObject> (Enumerable.Reverse (roots));
			while (Stack.Count > 0) {
				GameObject Next = Stack.Pop ();
				if (ActiveOnly && !Next.activeSelf) {
					continue;
				}
				yield return Next;
				foreach (Transform Child in Enumerable.Reverse (Next.transform.children)) {
					Stack.Push (Child.gameObject);
				}
			}
		}

		/// <summary>Calls the message on each enabled script of the object, as a trigger does.</summary>
		public static void Send (GameObject Target, string Message, params object[] Args)
		{
			foreach (MonoBehaviour Script in Target.components.OfType<MonoBehaviour> ().ToList ()) {
				Call (Script, Message, Args);
			}
		}

		/// <summary>Calls the message on the script if it is enabled and active; an exception in it is logged.</summary>
		public static void Call (MonoBehaviour Script, string Message, params object[] Args)
		{
			if (!Script.enabled || !Script.gameObject.activeInHierarchy) {
				return;
			}
			var Key = (Script.GetType (), Message);
			if (!Messages.TryGetValue (Key, out MethodInfo Method)) {
				Messages [Key] = Method = Key.Item1.GetMethod (Message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			}
			try {
				Method?.Invoke (Script, Args);
			} catch (TargetInvocationException Error) {
				Console.Error.WriteLine (Error.InnerException);
			}
		}

		/// <summary>Runs the routine to its next yield, and has it resume after the wait it asks.</summary>
		internal static void Step (MonoBehaviour Owner, IEnumerator Routine)
		{
			if (!Routine.MoveNext ()) {
				return;
			}
			var Wait = Routine.Current as WaitForSeconds;
			int Frames = Wait == null ? 1 : (int)Math.Ceiling (Wait.seconds * FramesPerSecond - 0.001);
			Routines.Add ((Owner, Routine, frame + Math.Max (1, Frames)));
		}

		public static void Frame ()
		{
			List<MonoBehaviour> Scripts = Objects (true).SelectMany (Object => Object.components.OfType<MonoBehaviour> ()).ToList ();
			foreach (MonoBehaviour Script in Scripts.Where (Script => !Script.awoken && Script.gameObject.activeInHierarchy)) {
				Script.awoken = true;
				Call (Script, "Awake");
			}
			foreach (MonoBehaviour Script in Scripts.Where (Script => Script.awoken && !Script.started && Script.gameObject.activeInHierarchy)) {
				Script.started = true;
				Call (Script, "Start");
			}
			Scripts.ForEach (Script => Call (Script, "FixedUpdate"));
			foreach (Rigidbody Body in Objects (true).Select (Object => Object.GetComponent<Rigidbody> ()).Where (Body => Body != null && !Body.isKinematic)) {
				Vector3 At = Body.transform.position;
				Body.transform.position = new Vector3 (At.x + Body.velocity.x / FramesPerSecond, At.y + Body.velocity.y / FramesPerSecond, At.z + Body.velocity.z / FramesPerSecond);
			}
			Scripts.ForEach (Script => Call (Script, "Update"));
			foreach (var Waiting in Routines.ToList ()) {
				if (!Waiting.Owner.gameObject.activeInHierarchy) {
					Routines.Remove (Waiting);
				} else if (Waiting.Frame <= frame) {
					Routines.Remove (Waiting);
					Step (Waiting.Owner, Waiting.Routine);
				}
			}
			Scripts.ForEach (Script => Call (Script, "LateUpdate"));
			GUI.label = null;
			Scripts.ForEach (Script => Call (Script, "OnGUI"));
			frame++;
			if (pending != null) {
				int Index = pending.Value;
				pending = null;
				Load (Index);
			}
		}
	}
}
