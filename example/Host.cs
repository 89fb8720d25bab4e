using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The Unity player's part: builds and loads the scene, then turns each typed command into input
/// and frames of 1/30 s, and tells what the last frame drew.
/// </summary>
public static class Host {
	public const string PrefsFile = "PlayerPrefs.txt";
	private const string Usage = "commands: frames N, down X Y, move X Y, up, click X Y, key NAME (escape, r, +, -)";

	public static void Main(string[] args) {
		Start(args, PrefsFile);
		Console.WriteLine(Usage);
		Console.Write(Describe());
		string line;
		while (!Application.quitRequested && null != (line = Console.ReadLine())) {
			Run(line);
			Console.Write(Describe());
		}
	}

	/// <summary>
	/// Options give the values an inspector would: --demo, --paid, --amazon, --slideme.
	/// </summary>
	public static void Start(string[] options, string prefsFile) {
		PlayerPrefs.Load(prefsFile);
		Scene.Build(options.Contains("--demo"), options.Contains("--paid"), options.Contains("--amazon"), options.Contains("--slideme"));
		Engine.Load();
		Engine.Frame();
	}

	/// <summary>
	/// Coordinates are screen pixels from the top-left, as the printed rects.
	/// </summary>
	public static void Run(string command) {
		string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string name = 0 == w.Length ? "" : w[0];
		int count = 0;
		Vector3 point = Vector3.zero;
		string key = null;
		// Only the command's words give the usage line; a script's exception goes through.
		try {
			count = "frames" == name ? int.Parse(w[1]) : 0;
			point = "down" == name || "move" == name || "click" == name ? Point(w) : Vector3.zero;
			key = "key" == name ? w[1] : null;
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			name = "";
		}
		switch (name) {
		case "frames":
			for (int i = count; 0 < i && !Application.quitRequested; i--) {
				Engine.Frame();
			}
			break;
		case "down":
			Input.mousePosition = point;
			Input.mouseDown = true;
			Engine.Frame();
			break;
		case "move":
			Input.mousePosition = point;
			Engine.Frame();
			break;
		case "up":
			Input.mouseUp = true;
			Engine.Frame();
			break;
		case "click":
			Run("down " + w[1] + " " + w[2]);
			Run("up");
			break;
		case "key":
			Input.keys.Add(key);
			Engine.Frame();
			break;
		default:
			Console.WriteLine(Usage);
			break;
		}
	}

	private static Vector3 Point(string[] w) {
		return new Vector3(float.Parse(w[1], CultureInfo.InvariantCulture), Screen.height - float.Parse(w[2], CultureInfo.InvariantCulture), 0);
	}

	/// <summary>
	/// The labels and textures the last frame drew with their rects, then where the dot is, its
	/// colour and the background's, the ends of the obstacles on the screen, the tiles of the line
	/// and, on the game-over screen, the next level's tile.
	/// </summary>
	public static string Describe() {
		StringBuilder s = new StringBuilder();
		foreach (GUIDrawing d in GUI.drawn) {
			string content = "label" == d.kind ? "\"" + d.content.Replace("\n", "\\n") + "\"" : d.content;
			s.AppendFormat(CultureInfo.InvariantCulture, "{0} {1} at ({2:0}, {3:0}, {4:0}, {5:0})\n", d.kind, content, d.rect.x, d.rect.y, d.rect.width, d.rect.height);
		}
		Camera camera = Camera.main;
		s.Append("dot at " + Pixels(camera, GameObject.FindGameObjectWithTag("Player").transform.position));
		s.Append(" " + Colour(All<PlayerColor>().First()) + "; background " + Colour(All<ColorChanger>().First()));
		string obstacles = "";
		foreach (ColorPerPixelDetectionWithRotation o in All<ColorPerPixelDetectionWithRotation>()) {
			Transform t = o.transform;
			Vector3 half = t.rotation * new Vector3(o.GetComponent<SpriteRenderer>().sprite.bounds.extents.x * t.localScale.x, 0, 0);
			Vector3 centre = camera.WorldToScreenPoint(t.position);
			if (new Rect(0, 0, Screen.width, Screen.height).Contains(centre)) {
				obstacles += " " + Pixels(camera, t.position - half) + "-" + Pixels(camera, t.position + half);
			}
		}
		s.Append("" == obstacles ? "" : "; obstacles" + obstacles);
		Tiles(s, "; line:", "TILES");
		Tiles(s, "; next tile:", "GAME_OVER_VIEW");
		return s.Append('\n').ToString();
	}

	private static string Pixels(Camera camera, Vector3 world) {
		Vector3 p = camera.WorldToScreenPoint(world);
		return string.Format(CultureInfo.InvariantCulture, "({0:0}, {1:0})", p.x, Screen.height - p.y);
	}

	private static string Colour(Component c) {
		Color k = c.GetComponent<SpriteRenderer>().color;
		return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", k.r, k.g, k.b);
	}

	/// <summary>
	/// The components of type T on the objects that are active in the scene.
	/// </summary>
	private static IEnumerable<T> All<T>() where T : Component {
		return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<T>()).Where(c => null != c);
	}

	private static void Tiles(StringBuilder s, string title, string parentTag) {
		GameObject parent = GameObject.FindGameObjectWithTag(parentTag);
		if (null == parent) {
			return;
		}
		s.Append(title);
		for (int i = 0; i < parent.transform.childCount; i++) {
			GameObject tile = parent.transform.GetChild(i).gameObject;
			if (tile.activeSelf && null != tile.tag) {
				s.Append(" " + tile.tag);
			}
		}
	}
}
