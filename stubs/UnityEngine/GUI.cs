// Stand-in for the Unity engine (a whole engine is not rebuilt): immediate-mode GUI and gizmos that
// record what they draw in Engine.drawn; styles, skins and textures are named blanks.
namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class GUIStyle
	{
		public string name;
	}

	public class GUISkin : Object
	{
		public GUIStyle GetStyle(string styleName) => new GUIStyle { name = styleName };
	}

	public enum ScaleMode { StretchToFill }

	public enum EventType { Repaint }

	/// <summary>Each frame's one OnGUI pass is its repaint; there are no other GUI events.</summary>
	public class Event
	{
		public static readonly Event current = new Event();
		public EventType type => EventType.Repaint;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		/// <summary>Identity again before each behaviour's OnGUI.</summary>
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		public static int depth;

		public static bool Button(Rect position, string text, GUIStyle style) => Button(position, style.name);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image.name);

		/// <summary>True when the frame's tap, mapped back through matrix, lies in position.</summary>
		static bool Button(Rect position, string label)
		{
			Engine.drawn.Add("Button " + label + " " + position);
			if (Engine.tap == null) return false;
			Vector2 tap = Engine.tap.Value;
			return position.Contains(new Vector2((tap.x - matrix.position.x) / matrix.scale.x, (tap.y - matrix.position.y) / matrix.scale.y));
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) =>
			Engine.drawn.Add("DrawTexture " + image.name + " " + position);

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Engine.drawn.Add("Window " + style.name + " " + clientRect);
			func(id);
			return clientRect;
		}
	}

	/// <summary>Draws nothing; its buttons are never pressed.</summary>
	public static class GUILayout
	{
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Label(string text, GUIStyle style = null) { }
		public static bool Button(string text) => false;
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawSphere(Vector3 center, float radius) => Engine.drawn.Add("DrawSphere " + color + " " + center + " " + radius);
	}
}
