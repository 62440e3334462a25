// Stand-in for the Unity engine's scene objects (not the real engine): GameObject, Component,
// MonoBehaviour and Transform, with only the members that the game's scripts, the host program
// and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Has no == operator, so an object from an unloaded scene still compares unequal to null here,
	/// unlike Unity, where a destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		public virtual string name { get; set; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public class GameObject : Object
	{
		readonly List<Component> components = new List<Component>();
		bool active = true;
		internal bool destroyed;

		public string tag = "Untagged";
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform(this);
			components.Add(transform);
			Host.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) { active = value; }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T) return c as T;
			return null;
		}

		/// <summary>The component whose class has this name, or null.</summary>
		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) {
				Host.behaviours.Add(b);
				if (activeInHierarchy) b.Awaken();
			}
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.Call(methodName, value)) received = true;
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject g in Host.objects)
				if (g.name == name && g.activeInHierarchy) return g;
			return null;
		}

		/// <summary>
		/// Any tag, defined or not, just gives null when no active object carries it here; Unity
		/// throws for a tag that is not defined in its tag settings.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject g in Host.objects)
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		internal bool Live
		{
			get { return enabled && gameObject.activeInHierarchy && !gameObject.destroyed; }
		}

		internal void Awaken()
		{
			awoken = true;
			Call("Awake", null);
		}

		/// <summary>Calls a method of this script by name, private too, as Unity's messages do.</summary>
		internal bool Call(string methodName, object value)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (Type t = GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(flags | BindingFlags.DeclaredOnly)) {
					if (m.Name != methodName) continue;
					int count = m.GetParameters().Length;
					if (count > 1 || (count == 1) != (value != null)) continue;
					Type wanted = count == 1 ? m.GetParameters()[0].ParameterType : null;
					if (value is string && wanted != typeof(string))
						value = Convert.ChangeType(value, wanted, System.Globalization.CultureInfo.InvariantCulture);
					Host.Guard(() => m.Invoke(this, count == 1 ? new[] { value } : null));
					return true;
				}
			}
			return false;
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Pending { script = this, method = methodName, due = Time.time + time });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(p => p.script == this && p.method == methodName);
		}

		/// <summary>
		/// Starts the routine even on an inactive object, unlike Unity, which logs an error and
		/// does not start a coroutine on an inactive game object.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			Host.Pending p = new Host.Pending { script = this, routine = routine };
			Host.coroutines.Add(p);
			Host.Step(p);
		}

		public void StopAllCoroutines()
		{
			Host.coroutines.RemoveAll(p => p.script == this);
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal Transform(GameObject owner) { gameObject = owner; }

		public Transform parent { get { return parentTransform; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>Keeps the world position and rotation, as Unity's SetParent does.</summary>
		public void SetParent(Transform newParent)
		{
			// Only world position and rotation are kept; localScale stays as it was, while Unity's
			// SetParent also keeps the world scale.
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			position = p;
			rotation = r;
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			Vector3 p = localPosition + localRotation * Vector3.Scale(localScale, point);
			return parentTransform == null ? p : parentTransform.TransformPoint(p);
		}

		Vector3 InverseTransformPoint(Vector3 point)
		{
			if (parentTransform != null) point = parentTransform.InverseTransformPoint(point);
			Vector3 p = Quaternion.Inverse(localRotation) * (point - localPosition);
			return new Vector3(Divide(p.x, localScale.x), Divide(p.y, localScale.y), Divide(p.z, localScale.z));
		}

		static float Divide(float a, float b) { return b == 0 ? 0 : a / b; }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position, Vector3.up); }
	}
}
