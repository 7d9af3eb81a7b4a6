// Stand-in for the Unity engine: IMGUI (GUI, styles, skins) recording what OnGUI draws each frame and pressing its buttons from the host's taps; legacy GUITexture/GUIText.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// One thing drawn by OnGUI: kind is "Label", "Button" or "Texture"; rect is in screen pixels, y down from the top.
	public class GuiItem
	{
		public string kind;
		public Rect rect;
		public string text;
		public string style;
		public Color color;

		public override string ToString()
		{
			return kind + " \"" + text + "\"" + (style != null ? " [" + style + "]" : "");
		}
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
		public Texture2D background;
	}

	public class GUIContent
	{
		public string text = "";

		public GUIContent()
		{
		}

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public RectOffset padding = new RectOffset();

		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.GetStyle(str);
		}

		// About 0.6 em per character and 1.2 em per line, plus padding (fontSize 0 is the default 13).
		public Vector2 CalcSize(GUIContent content)
		{
			float fs = fontSize > 0 ? fontSize : 13;
			string[] lines = (content.text ?? "").Split('\n');
			int longest = 0;
			foreach (string l in lines)
				longest = Math.Max(longest, l.Length);
			return new Vector2(longest * fs * 0.6f + padding.left + padding.right, lines.Length * fs * 1.2f + padding.top + padding.bottom);
		}
	}

	public class GUISkin : Object
	{
		Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		// Styles are made on first request and kept, so settings on them last.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (!styles.TryGetValue(styleName, out s)) {
				s = new GUIStyle();
				s.name = styleName;
				styles[styleName] = s;
			}
			return s;
		}

		public GUIStyle label { get { return GetStyle("label"); } }
		public GUIStyle button { get { return GetStyle("button"); } }
	}

	public static class GUI
	{
		static GUISkin s_Skin;
		static GUISkin s_DefaultSkin;
		public static Color color = Color.white;
		public static int depth;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		static List<GuiItem> drawing = new List<GuiItem>();
		// The host's tap (screen pixels, y down), waiting for a button this frame.
		internal static Vector2? pendingTap;

		public static GUISkin skin {
			get {
				if (s_Skin != null)
					return s_Skin;
				if (s_DefaultSkin == null) {
					s_DefaultSkin = new GUISkin();
					s_DefaultSkin.name = "Default";
				}
				return s_DefaultSkin;
			}
			set { s_Skin = value; }
		}

		internal static void BeginFrame()
		{
			drawing = new List<GuiItem>();
			s_Skin = null;
			matrix = Matrix4x4.identity;
			color = Color.white;
			enabled = true;
		}

		internal static void EndFrame()
		{
			EngineHost.GuiDrawn = drawing;
			pendingTap = null;
		}

		// The rect after GUI.matrix, as the bounding box of its corners.
		static Rect ToScreen(Rect r)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x, r.y, 0f));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y, 0f));
			Vector3 c = matrix.MultiplyPoint(new Vector3(r.x, r.y + r.height, 0f));
			Vector3 d = matrix.MultiplyPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
			float x0 = Mathf.Min(Mathf.Min(a.x, b.x), Mathf.Min(c.x, d.x));
			float x1 = Mathf.Max(Mathf.Max(a.x, b.x), Mathf.Max(c.x, d.x));
			float y0 = Mathf.Min(Mathf.Min(a.y, b.y), Mathf.Min(c.y, d.y));
			float y1 = Mathf.Max(Mathf.Max(a.y, b.y), Mathf.Max(c.y, d.y));
			return new Rect(x0, y0, x1 - x0, y1 - y0);
		}

		static GuiItem Record(string kind, Rect position, string text, GUIStyle style)
		{
			GuiItem item = new GuiItem();
			item.kind = kind;
			item.rect = ToScreen(position);
			item.text = text;
			item.style = style != null ? style.name : null;
			item.color = color;
			drawing.Add(item);
			return item;
		}

		public static void Label(Rect position, string text)
		{
			Label(position, text, skin.label);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Record("Label", position, text, style);
		}

		public static bool Button(Rect position, string text)
		{
			return Button(position, text, skin.button);
		}

		// True when the host's tap lies in the button; the first button to take a tap uses it up.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			GuiItem item = Record("Button", position, text, style);
			if (!enabled || pendingTap == null || !item.rect.Contains(pendingTap.Value))
				return false;
			pendingTap = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Record("Texture", position, image != null ? image.name : null, null);
		}

		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords)
		{
			Record("Texture", position, image != null ? image.name : null, null);
		}
	}

	public static class GUIUtility
	{
		// Turns later GUI drawing clockwise by angle degrees around the pivot (screen pixels).
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			Matrix4x4 rot = Matrix4x4.TRS(p, Quaternion.Euler(0f, 0f, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one);
			GUI.matrix = rot * GUI.matrix;
		}
	}

	// Legacy screen-space texture; its rect is pixelInset (pixels, y up from the bottom).
	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public static partial class EngineHost
	{
		// What OnGUI drew in the last completed frame.
		public static List<GuiItem> GuiDrawn = new List<GuiItem>();

		// Queues a tap (screen pixels, y down from the top) for the GUI buttons of the next frame.
		public static void TapGui(Vector2 screenPointTopLeft)
		{
			GUI.pendingTap = screenPointTopLeft;
		}

		// Queues a tap at the centre of the last frame's button whose text or style name matches; false if none.
		public static bool PressGui(string textOrStyle)
		{
			foreach (GuiItem item in GuiDrawn) {
				if (item.kind != "Button")
					continue;
				if (string.Equals(item.text, textOrStyle, StringComparison.OrdinalIgnoreCase) || string.Equals(item.style, textOrStyle, StringComparison.OrdinalIgnoreCase)) {
					TapGui(new Vector2(item.rect.x + item.rect.width * 0.5f, item.rect.y + item.rect.height * 0.5f));
					return true;
				}
			}
			return false;
		}
	}
}
