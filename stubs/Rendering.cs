// Stand-in for the Unity engine's renderer: textures, sprites, renderers, particles, the camera and
// the immediate-mode GUI. Nothing is drawn: GUI records each label and texture of the frame with its
// rect, for the host to print.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class Font : Object {
	}

	public class Texture : Object {
		public int width;
		public int height;
	}

	/// <summary>
	/// A blank placeholder: every pixel is opaque white.
	/// </summary>
	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}

		public Color GetPixel(int x, int y) {
			return Color.white;
		}
	}

	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		private float pixelsPerUnit;

		public Sprite(Texture2D texture, float pixelsPerUnit) {
			this.texture = texture;
			this.pixelsPerUnit = pixelsPerUnit;
		}

		public Bounds bounds {
			get { return new Bounds { extents = new Vector3(texture.width / pixelsPerUnit / 2f, texture.height / pixelsPerUnit / 2f, 0) }; }
		}
	}

	public class Renderer : Component {
		public int sortingOrder;
		public string sortingLayerName;
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component {
		public Color startColor = Color.white;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}

		public void Clear() {
		}
	}

	/// <summary>
	/// An orthographic camera: orthographicSize is half the height of the view in world units.
	/// </summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return null == go ? null : go.GetComponent<Camera>();
			}
		}

		private float UnitsPerPixel() {
			return 2 * orthographicSize / Screen.height;
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel(), c.y + (p.y - Screen.height / 2f) * UnitsPerPixel(), c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(Screen.width / 2f + (p.x - c.x) / UnitsPerPixel(), Screen.height / 2f + (p.y - c.y) / UnitsPerPixel(), p.z - c.z);
		}
	}

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleCenter }

	public class GUIContent {
		public string text;

		public GUIContent(string text) {
			this.text = text;
		}
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public static GUIStyle none = new GUIStyle();

		public int fontSize;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public TextAnchor alignment;

		public GUIStyle() {
		}

		public GUIStyle(GUIStyle other) {
			fontSize = other.fontSize;
			font = other.font;
			normal.textColor = other.normal.textColor;
			alignment = other.alignment;
		}

		/// <summary>
		/// Each character is 0.6 of the font size wide and a line is 1.2 of it high; never zero.
		/// </summary>
		public Vector2 CalcSize(GUIContent content) {
			float size = 0 < fontSize ? fontSize : 13;
			return new Vector2(size * 0.6f * Math.Max(1, content.text.Length), size * 1.2f);
		}
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
	}

	/// <summary>
	/// What one GUI call drew: kind is "label" or "texture", content its text or texture name.
	/// </summary>
	public struct GUIDrawing {
		public string kind;
		public string content;
		public Rect rect;
	}

	public enum EventType {
		Repaint
	}

	/// <summary>
	/// The engine stand-in calls OnGUI once a frame, so each call is the frame's repaint.
	/// </summary>
	public class Event {
		public static Event current = new Event();
		public EventType type = EventType.Repaint;
	}

	public static class GUI {
		public static readonly List<GUIDrawing> drawn = new List<GUIDrawing>();

		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white;
		public static Matrix4x4 matrix;

		private static void Record(string kind, string content, Rect rect) {
			drawn.Add(new GUIDrawing { kind = kind, content = content, rect = rect });
		}

		public static void Label(Rect position, string text, GUIStyle style) {
			Record("label", text, position);
		}

		public static void Label(Rect position, Texture image) {
			Record("texture", image.name, position);
		}

		public static void DrawTexture(Rect position, Texture image) {
			Record("texture", image.name, position);
		}

		/// <summary>
		/// True on the frame the mouse button goes up inside the rect (GUI rects count from the
		/// top-left, the mouse from the bottom-left).
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) {
			return Input.mouseUp && position.Contains(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0));
		}
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint) {
		}
	}
}
