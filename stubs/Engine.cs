// Stand-in for the Unity player's engine loop (not Unity API): it holds the scene's objects, loads
// the scene, runs each frame's Start, Update and OnGUI, and copies objects for Instantiate.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public static class Engine {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static bool loaded;

		public static IReadOnlyList<GameObject> Objects { get { return objects; } }

		/// <summary>
		/// Empties the scene and the stand-ins' state, so a new scene can be built in the same
		/// process.
		/// </summary>
		public static void Reset() {
			objects.Clear();
			loaded = false;
			Input.mouseDown = false;
			Input.mouseUp = false;
			Input.keys.Clear();
			GUI.drawn.Clear();
			Application.quitRequested = false;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Social.Active = null;
			StartApp.StartAppWrapper.Reset();
			Facebook.FB.Reset();
		}

		/// <summary>
		/// Awake runs on every component of every object active in the hierarchy, in creation
		/// order; an object that an Awake deactivates first is awoken when it is activated.
		/// </summary>
		public static void Load() {
			loaded = true;
			foreach (GameObject go in objects.ToArray()) {
				Awake(go);
			}
		}

		public static void Frame() {
			foreach (MonoBehaviour b in Behaviours()) {
				if (!b.started && b.gameObject.activeInHierarchy) {
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.gameObject.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.gameObject.activeInHierarchy) {
					Call(b, "OnGUI");
				}
			}
			Input.mouseDown = false;
			Input.mouseUp = false;
			Input.keys.Clear();
		}

		internal static void AwakeIfLoaded(GameObject go) {
			if (loaded) {
				Awake(go);
			}
		}

		private static void Awake(GameObject go) {
			if (!go.activeInHierarchy) {
				return;
			}
			foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
				if (!b.awoken && go.activeInHierarchy) {
					b.awoken = true;
					Call(b, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToArray()) {
				Awake(child.gameObject);
			}
		}

		private static List<MonoBehaviour> Behaviours() {
			return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// Calls the message by name, private ones too, as the engine does.
		/// </summary>
		private static void Call(MonoBehaviour b, string message) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (null == m) {
				return;
			}
			try {
				m.Invoke(b, null);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		/// <summary>
		/// Copies the object with its children and components; public fields are copied, and those
		/// that refer into the original's hierarchy point at the copy's.
		/// </summary>
		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject copy = Copy(original, null, copies);
			copy.name = original.name + "(Clone)";
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in copies) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					foreach (FieldInfo f in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
						object value = f.GetValue(pair.Key);
						Object target;
						f.SetValue(pair.Value, value is Object && copies.TryGetValue((Object) value, out target) ? target : value);
					}
				}
			}
			AwakeIfLoaded(copy);
			return copy;
		}

		private static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach (Component c in original.components) {
				if (!(c is Transform)) {
					Component n = (Component) Activator.CreateInstance(c.GetType());
					copy.Add(n);
					copies[c] = n;
				}
			}
			foreach (Transform child in original.transform.children) {
				Copy(child.gameObject, copy.transform, copies);
			}
			return copy;
		}
	}
}
