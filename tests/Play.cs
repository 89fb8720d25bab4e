using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the host does and drives it with the host's commands, keeping what the
/// stand-ins print.
/// </summary>
public abstract class Play : IDisposable {
	private readonly TextWriter console = Console.Out;
	private readonly StringWriter output = new StringWriter();
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected Play() {
		Console.SetOut(output);
	}

	public void Dispose() {
		Console.SetOut(console);
		Time.deltaTime = 1f / 30;
		File.Delete(prefs);
	}

	protected static void Start(string prefsFile = null, params string[] options) {
		Host.Start(options, prefsFile);
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) {
			Host.Run(command);
		}
	}

	/// <summary>
	/// Finger down on the dot, where it starts, and held for the frames.
	/// </summary>
	protected static void Hold(int frames) {
		Run("down 240 320", "frames " + frames);
	}

	/// <summary>
	/// The finger leaves the line, then the two seconds before the game-over screen pass.
	/// </summary>
	protected static void Crash() {
		Run("move 300 320", "frames 61");
	}

	/// <summary>
	/// Clicks the middle of what the last frame drew, then runs a frame to see what the click did.
	/// </summary>
	protected static void Click(string drawn) {
		Rect r = GUI.drawn.Last(d => d.content == drawn).rect;
		Run("click " + (int) (r.x + r.width / 2) + " " + (int) (r.y + r.height / 2), "frames 1");
	}

	protected static bool Drawn(string content) {
		return GUI.drawn.Any(d => d.content == content);
	}

	protected static GameObject Tag(string tag) {
		return GameObject.FindGameObjectWithTag(tag);
	}

	protected static Controller C { get { return Tag("GameController").GetComponent<Controller>(); } }
	protected static GameStats Stats { get { return C.GetGameStats(); } }

	/// <summary>
	/// The tiles of the running line, from the bottom up.
	/// </summary>
	protected static Transform[] Line() {
		return Below(Tag("TILES").transform).Where(t => t.gameObject.activeSelf && null != t.gameObject.tag).OrderBy(t => t.position.y).ToArray();
	}

	protected static IEnumerable<Transform> Below(Transform t) {
		for (int i = 0; i < t.childCount; i++) {
			yield return t.GetChild(i);
			foreach (Transform c in Below(t.GetChild(i))) {
				yield return c;
			}
		}
	}

	/// <summary>
	/// Takes the moving obstacles out of the scene, originals included, for runs longer than the
	/// first obstacle is away.
	/// </summary>
	protected static void NoObstacles() {
		foreach (GameObject o in Engine.Objects.Where(o => null != o.GetComponent<ColorPerPixelDetectionWithRotation>()).ToList()) {
			o.SetActive(false);
		}
	}

	protected string Output { get { return output.ToString(); } }

	protected int Count(string text) {
		return Output.Split('\n').Count(l => l.Contains(text));
	}

	protected void Forget() {
		output.GetStringBuilder().Clear();
	}
}
