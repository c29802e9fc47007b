// Stand-in for Unity's UI components (UnityEngine.UI): the fields that the game's scripts set, which
// the example's screen shows. Nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;
	}
}
