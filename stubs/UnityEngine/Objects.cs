// Plain stand-in for the Unity engine: objects, components, transforms and messages.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public class MissingReferenceException : Exception {
		public MissingReferenceException(string message) : base(message) {}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object {
		string objectName;
		// A destroyed object equals null, as in Unity.
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// Clones a game object, such as a prefab from Resources, into the scene.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject)original;
			// The copy gets only the name, tag, layer, position and rotation, with no components
			// or children of the source, unlike Unity, which clones them all.
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag, layer = source.layer };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Only a GameObject is accepted here; a component throws at the cast, where Unity keeps
		/// the component's object.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) {
			((GameObject)target).kept = true;
		}

		public static bool operator ==(Object a, Object b) {
			if (a is null || a.destroyed) return b is null || b.destroyed;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object other) { return other is Object o && this == o; }

		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool kept;
		bool active = true;
		readonly Transform myTransform;
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name) : this(name, true) {}

		// An object outside the scene, such as a prefab, is made with inScene false.
		internal GameObject(string name, bool inScene) {
			this.name = name;
			myTransform = AddComponent<Transform>();
			if (inScene) PlayerLoop.objects.Add(this);
		}

		public Transform transform {
			get {
				if (destroyed) throw new MissingReferenceException("The GameObject " + name + " has been destroyed but you are still trying to access it.");
				return myTransform;
			}
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool activeInHierarchy { get { return active && (myTransform.parent is null || myTransform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { active = value; }

		public T GetComponent<T>() where T : Component {
			foreach (Component component in components) if (component is T found) return found;
			return null;
		}

		public T AddComponent<T>() where T : Component {
			T component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public static GameObject FindGameObjectWithTag(string tag) {
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An undefined tag just finds nothing here, where Unity throws.
			return PlayerLoop.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Require(Receive(methodName, value, false), methodName, options);
		}

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			Require(Receive(methodName, value, true), methodName, options);
		}

		// Calls the method on this object's behaviours, and with children on theirs too; true when one had it.
		bool Receive(string methodName, object value, bool children) {
			bool received = false;
			foreach (Component component in components.ToArray()) received |= PlayerLoop.Call(component, methodName, value);
			if (children) foreach (Transform child in myTransform.children.ToArray()) received |= child.gameObject.Receive(methodName, value, true);
			return received;
		}

		static void Require(bool received, string methodName, SendMessageOptions options) {
			if (!received && options == SendMessageOptions.RequireReceiver) Console.WriteLine("Error: SendMessage " + methodName + " has no receiver!");
		}

		internal GameObject Root() {
			return myTransform.parent is null ? this : myTransform.parent.gameObject.Root();
		}

		internal void Destroy() {
			destroyed = true;
			foreach (Component component in components) component.destroyed = true;
			PlayerLoop.objects.Remove(this);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public string tag { get { return gameObject.tag; } }

		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			gameObject.BroadcastMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	public class Transform : Component {
		// Relative to the parent's position.
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position {
			// The parent's rotation is ignored, so a child moves with its parent's position only,
			// unlike Unity, which rotates and scales the local offset.
			get { return parentTransform is null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform is null ? value : value - parentTransform.position; }
		}

		// Keeps the world position, as Unity does.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 world = position;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = world;
			}
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) {
			rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		}
	}
}
