/*
 * Stand-in for the Unity engine's object model (not the engine): Object, GameObject, Component,
 * Behaviour, MonoBehaviour and Transform, with only the members src/ calls. Frames, messages,
 * invokes and coroutines are run by Host.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; } = "";

		internal static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b) => Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => o is Object u ? this == u : (o == null && !Alive(this));
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name;

		public static void Destroy(Object o)
		{
			if (Alive(o)) Host.destroyQueue.Add(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? (o as Component)?.gameObject;
			if (g) g.keep = true;
		}

		/// <summary>
		/// Casts the original to GameObject, so passing a component throws InvalidCastException
		/// here, unlike Unity, which clones the component's whole object and returns the copy's
		/// component.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)((GameObject)(Object)original).Clone(null);

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject g = ((GameObject)(Object)original).Clone(null);
			g.transform.position = position;
			g.transform.rotation = rotation;
			return (T)(Object)g;
		}

		public static T FindObjectOfType<T>() where T : Object => (T)Host.Live(typeof(T)).FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => Host.Live(typeof(T)).Cast<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, keep;
		/// <summary>
		/// Any string is accepted here, unlike Unity, which throws when a tag not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Host.objects.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only flips the flag and sends no OnEnable or OnDisable, unlike Unity, which sends them
		/// to the object's behaviours.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T GetComponent<T>() where T : class => components.FirstOrDefault(c => c is T && !c.destroyed) as T;

		public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

		public Component AddComponent(Type t)
		{
			foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
				if (components.All(c => !r.type.IsInstanceOfType(c))) AddComponent(r.type);
			Component c = Attach((Component)Activator.CreateInstance(t));
			// A scene file gives serialized strings, lists and arrays their empty values.
			if (c is MonoBehaviour)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
					if (f.GetValue(c) == null && (f.FieldType == typeof(string) || f.FieldType.IsArray || f.FieldType.IsGenericType))
						f.SetValue(c, f.FieldType == typeof(string) ? "" : f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
			return c;
		}

		Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour m) Host.behaviours.Add(m);
			return c;
		}

		public static GameObject Find(string name) => Host.Active.FirstOrDefault(g => g.name == name);

		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Active.Where(g => g.tag == tag).ToArray();

		internal GameObject Clone(Transform parent)
		{
			GameObject g = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, active = active };
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.localRotation = transform.localRotation;
			g.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => !(c is Transform) && !c.destroyed))
			{
				Component copy = g.Attach((Component)Activator.CreateInstance(c.GetType()));
				// Copies every field value as is, so references to objects inside the cloned
				// hierarchy still point at the originals, unlike Unity, which redirects them to
				// the matching copies.
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
						f.SetValue(copy, f.GetValue(c));
				if (copy is MonoBehaviour m) m.awoke = m.started = false;
			}
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(g.transform);
			return g;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go.transform;
		public override string name { get => go.name; set => go.name = value; }
		public T GetComponent<T>() where T : class => go.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoke, started;

		public void Invoke(string methodName, float time) => Host.invokes.Add(new Host.Pending { target = this, method = methodName, due = Host.Now + time, order = Host.order++ });
		public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
		public void StartCoroutine(string methodName) => Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName), methodName);
		public void StopCoroutine(string methodName) => Host.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);
		public static void print(object message) => Debug.Log(message);
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get => parentTransform; set => SetParent(value, true); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (!worldPositionStays) return;
			position = pos;
			rotation = rot;
			localScale = Divide(scale, p == null ? Vector3.one : p.lossyScale);
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.TransformPoint(localPosition);
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
		public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

		Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);
		Vector3 InverseTransformPoint(Vector3 p) => Divide(Quaternion.Inverse(rotation) * (p - position), lossyScale);

		static Vector3 Divide(Vector3 a, Vector3 b) => new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
	}
}
