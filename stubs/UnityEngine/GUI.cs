// Stands in for the Unity engine: the immediate-mode GUI, textures and render settings.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		public Texture2D(string name) { this.name = name; }
	}

	public class GUIStyle { }

	/// <summary>
	/// Each call is written into drawn, which holds what the last frame drew; a button answers the
	/// host's click of that frame.
	/// </summary>
	public static class GUI
	{
		public static Color color = new Color(1, 1, 1, 1);
		public static List<string> drawn = new List<string>();
		internal static Vector2? click;

		public static void Click(float x, float y) { click = new Vector2(x, y); }

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label \"" + text + "\" " + position + Alpha());
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("button \"" + text + "\" " + position + Alpha());
			return click.HasValue && position.Contains(click.Value);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			drawn.Add("texture " + (image == null ? "none" : image.name) + " " + position + Alpha());
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			DrawTexture(position, image);
		}

		static string Alpha() { return " alpha " + color.a.ToString("F2"); }
	}

	public static class RenderSettings
	{
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1);
		public static float fogDensity = 0.01f;
	}
}
