// Stand-in of UnityEngine.GUIStyle, GUIStyleState, GUISkin, GUIContent, RectOffset and TextAnchor: keep what the scripts set.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;
		public RectOffset padding = new RectOffset(), margin = new RectOffset(), border = new RectOffset();

		static GUIStyle s_none = new GUIStyle();
		public static GUIStyle none { get { return s_none; } }

		// Text is not rendered: its size is estimated from the character count and the font size.
		float Size { get { return fontSize > 0 ? fontSize : 14; } }
		public Vector2 CalcSize(GUIContent content)
		{
			string text = content.text ?? "";
			return new Vector2(text.Length * Size * 0.6f + padding.left + padding.right, Size * 1.2f + padding.top + padding.bottom);
		}
		// Lines of the estimated width, wrapped at the given width when wordWrap is on.
		public float CalcHeight(GUIContent content, float width)
		{
			int lines = 1;
			foreach (string line in (content.text ?? "").Split('\n'))
				lines += wordWrap && width > 0 ? (int)(line.Length * Size * 0.6f / width) + 1 : 1;
			return (lines - 1) * Size * 1.2f + padding.top + padding.bottom;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle box = new GUIStyle() { name = "box" };
		public GUIStyle textField = new GUIStyle() { name = "textfield" };

		public GUIStyle GetStyle(string styleName)
		{
			foreach (GUIStyle s in new GUIStyle[] { box, textField })
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
	}
}
