// Engine stand-in: the UI parts the game sets (texts, images, sliders, the pivot of a rect);
// they hold their values and draw nothing.
namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour {
		public Color color = Color.white;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class RectTransform : Component {
		public Vector2 pivot = new Vector2 (0.5f, 0.5f);
	}
}
