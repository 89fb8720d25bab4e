// Stand-in for the Unity engine's objects: Object, GameObject, Component, MonoBehaviour and Transform.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		public string name { get; set; }

		/// <summary>
		/// Copies a GameObject with its children and components, as Engine.Clone says.
		/// </summary>
		public static Object Instantiate(Object original) {
			// Only GameObjects can be copied here; any other Object fails the cast, unlike Unity,
			// which can also clone a component.
			return Engine.Clone((GameObject) original);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken;
		internal bool started;
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();

		/// <summary>
		/// The tag starts as null and takes any string here; in Unity it starts as Untagged, and
		/// setting a tag not defined in the project throws.
		/// </summary>
		public string tag;
		public bool activeSelf { get; internal set; }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public bool activeInHierarchy {
			get { return activeSelf && (null == transform.parent || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) {
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			Add(transform);
			Engine.objects.Add(this);
		}

		internal void Add(Component component) {
			component.gameObject = this;
			components.Add(component);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			Add(component);
			Engine.AwakeIfLoaded(this);
			return component;
		}

		/// <summary>
		/// Finds by type, base types included, in the order the components were added.
		/// </summary>
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public void SetActive(bool value) {
			activeSelf = value;
			if (value) {
				Engine.AwakeIfLoaded(this);
			}
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			// A tag that no active object has gives null here, even a tag that is not defined,
			// whereas Unity throws for an undefined tag.
			return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Vector3 localPosition { get; set; } = Vector3.zero;
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public void SetParent(Transform newParent, bool worldPositionStays) {
			Vector3 p = position;
			Quaternion r = rotation;
			if (null != parentTransform) {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (null != newParent) {
				newParent.children.Add(this);
			}
			if (worldPositionStays) {
				position = p;
				rotation = r;
			}
		}

		private Vector3 lossyScale {
			get { return null == parentTransform ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position {
			get {
				if (null == parentTransform) {
					return localPosition;
				}
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set {
				if (null == parentTransform) {
					localPosition = value;
				} else {
					Vector3 v = Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
					Vector3 s = parentTransform.lossyScale;
					localPosition = new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
				}
			}
		}

		public Quaternion rotation {
			get { return null == parentTransform ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = null == parentTransform ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public void Rotate(Vector3 axis, float angle) {
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}
}
