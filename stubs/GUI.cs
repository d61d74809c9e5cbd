// Stand-in for the engine's immediate GUI (GUI, GUIUtility, GUIStyle): nothing is drawn; each
// DrawTexture and Label of the frame is recorded with its place under GUI.matrix, alpha and depth.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// GUIStyle is empty here, unlike Unity's, which carries font, colour and layout settings.
	/// </summary>
	public class GUIStyle
	{
	}

	// One recorded draw: a texture's name or a label's text.
	public class gui_draw
	{
		public string what;
		public Rect place;
		public float alpha;
		public int depth;

		public override string ToString()
		{
			return what + " at " + place.x.ToString("0") + "," + place.y.ToString("0") + " size " + place.width.ToString("0") + "x" + place.height.ToString("0") + " alpha " + alpha.ToString("0.00") + " depth " + depth;
		}
	}

	public static class GUI
	{
		public static int depth;
		public static Color color;
		public static Matrix4x4 matrix;
		// This frame's draws.
		public static List<gui_draw> draws = new List<gui_draw>();

		public static void DrawTexture(Rect position, Texture image)
		{
			record(image == null ? "(no texture)" : image.name, position);
		}

		/// <summary>
		/// The style argument is ignored and nothing is drawn, whereas Unity renders the label's
		/// text with that style.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			record(text, position);
		}

		static void record(string what, Rect position)
		{
			gui_draw draw = new gui_draw();
			draw.what = what;
			draw.place = new Rect(matrix.m00 * position.x + matrix.m01 * position.y + matrix.m03, matrix.m10 * position.x + matrix.m11 * position.y + matrix.m13, matrix.m00 * position.width, matrix.m11 * position.height);
			draw.alpha = color.a;
			draw.depth = depth;
			draws.Add(draw);
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Matrix4x4 m = Matrix4x4.identity;
			m.m00 = scale.x;
			m.m11 = scale.y;
			m.m03 = pivotPoint.x - scale.x * pivotPoint.x;
			m.m13 = pivotPoint.y - scale.y * pivotPoint.y;
			GUI.matrix = m * GUI.matrix;
		}

		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			float cos = Mathf.Cos(angle * Mathf.PI / 180);
			float sin = Mathf.Sin(angle * Mathf.PI / 180);
			Matrix4x4 m = Matrix4x4.identity;
			m.m00 = cos;
			m.m01 = -sin;
			m.m10 = sin;
			m.m11 = cos;
			m.m03 = pivotPoint.x - cos * pivotPoint.x + sin * pivotPoint.y;
			m.m13 = pivotPoint.y - sin * pivotPoint.x - cos * pivotPoint.y;
			GUI.matrix = m * GUI.matrix;
		}
	}
}
