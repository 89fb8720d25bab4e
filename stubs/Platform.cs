// Stand-in for the Unity engine's device side: input, time, screen, application, saved settings
// (PlayerPrefs, in one file), log, sound (printed) and the social platform that a plug-in makes
// active.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

	public enum KeyCode { Escape }

	/// <summary>
	/// What the host set for this frame; the mouse position is in pixels from the bottom-left.
	/// </summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown;
		public static bool mouseUp;
		/// <summary>
		/// The keys pressed and released this frame, by name: "escape", "r", "+", "-".
		/// </summary>
		public static readonly HashSet<string> keys = new HashSet<string>();

		public static bool GetMouseButtonDown(int button) {
			return 0 == button && mouseDown;
		}

		public static bool GetMouseButtonUp(int button) {
			return 0 == button && mouseUp;
		}

		public static bool GetKeyDown(string name) {
			return keys.Contains(name);
		}

		public static bool GetKeyDown(KeyCode key) {
			return GetKeyDown(key.ToString().ToLowerInvariant());
		}

		public static bool GetKeyUp(KeyCode key) {
			return GetKeyDown(key);
		}
	}

	public static class Time {
		public static float deltaTime = 1f / 30;
	}

	public static class Screen {
		public static int width = 480;
		public static int height = 800;
	}

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		/// <summary>
		/// Set by Quit; the host's loop ends on it.
		/// </summary>
		public static bool quitRequested;

		public static void Quit() {
			Console.WriteLine("application: quit");
			quitRequested = true;
		}

		public static void OpenURL(string url) {
			Console.WriteLine("url: open " + url);
		}
	}

	/// <summary>
	/// Kept in memory; Save writes them to the file that Load named, read back at the next start.
	/// </summary>
	public static class PlayerPrefs {
		private static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		private static string file;

		public static void Load(string path) {
			file = path;
			values.Clear();
			if (null != path && File.Exists(path)) {
				foreach (string line in File.ReadAllLines(path)) {
					int i = line.IndexOf('=');
					values[line.Substring(0, i)] = line.Substring(i + 1);
				}
			}
		}

		public static int GetInt(string key) {
			string v;
			return values.TryGetValue(key, out v) ? int.Parse(v, CultureInfo.InvariantCulture) : 0;
		}

		public static float GetFloat(string key) {
			string v;
			return values.TryGetValue(key, out v) ? float.Parse(v, CultureInfo.InvariantCulture) : 0;
		}

		public static void SetInt(string key, int value) {
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) {
			values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void Save() {
			if (null != file) {
				File.WriteAllLines(file, values.Select(v => v.Key + "=" + v.Value));
			}
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine("log: " + message);
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>
	/// Prints what it plays, its stops and its volume, with its object's name.
	/// </summary>
	public class AudioSource : Component {
		public AudioClip clip;
		private float sourceVolume = 1;

		public float volume {
			get { return sourceVolume; }
			set {
				sourceVolume = value;
				Console.WriteLine("audio: " + gameObject.name + " volume " + value.ToString(CultureInfo.InvariantCulture));
			}
		}

		public void Play() {
			Console.WriteLine("audio: " + gameObject.name + " plays " + clip.name);
		}

		public void Stop() {
			Console.WriteLine("audio: " + gameObject.name + " stops");
		}

		public void PlayOneShot(AudioClip oneShot, float volumeScale) {
			Console.WriteLine("audio: " + gameObject.name + " plays " + oneShot.name);
		}
	}

	public static class Social {
		public static ISocialPlatform Active { get; set; }

		public static ILocalUser localUser { get { return Active.localUser; } }

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}
	}
}

namespace UnityEngine.SocialPlatforms {

	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
	}
}
