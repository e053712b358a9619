// Stand-in of the Unity engine (UnityEngine) for running the game's scripts outside Unity: objects, components, hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>Base of engine objects: a name, and equal to null once destroyed (Unity's fake null).</summary>
	public class Object
	{
		static int lastId;
		internal bool destroyed;
		string _name;
		readonly int id = ++lastId;

		public virtual string name { get { return _name; } set { _name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override int GetHashCode() { return id; }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
		static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }

		public static void Destroy(Object obj) { EngineHost.QueueDestroy(obj); }
		public static void DontDestroyOnLoad(Object target) { EngineHost.Keep(target); }
		/// <summary>
		/// Only a GameObject can be cloned here, because EngineHost.Clone casts the original to
		/// one, so a component fails. Unity clones the component's object and returns the copied
		/// component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return EngineHost.Clone(original, position, rotation); }
		public static Object FindObjectOfType(Type type) { return EngineHost.Find(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return EngineHost.Find(typeof(T)).Cast<T>().ToArray(); }
	}

	/// <summary>A scene object: a Transform, components, active flag; life cycle runs through EngineHost.</summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, asset, keep;
		/// <summary>
		/// Any string is accepted because this is a plain field; Unity throws when a tag that is
		/// not defined in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false) { EngineHost.roots.Add(transform); }
		internal GameObject(string name, bool asset)
		{
			this.name = name;
			this.asset = asset;
			transform = new Transform { go = this };
			components.Add(transform);
		}

		internal bool Live { get { return !asset && !destroyed; } }
		internal bool Running { get { return Live && activeInHierarchy; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform._parent == null || transform._parent.go.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			bool was = Running;
			active = value;
			if (was && !Running) EngineHost.Sleep(this); else if (!was && Running) EngineHost.Wake(this);
		}

		public T AddComponent<T>() where T : Component { return (T)EngineHost.Add(this, typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return Below(typeof(T), includeInactive).Cast<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Below(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return Above(typeof(T), includeInactive).Cast<T>().FirstOrDefault(); }

		IEnumerable<Component> Below(Type type, bool inactive)
		{
			if (!inactive && !activeInHierarchy) yield break;
			foreach (Component c in components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			foreach (Transform t in transform.children.ToArray())
				foreach (Component c in t.go.Below(type, inactive)) yield return c;
		}

		IEnumerable<Component> Above(Type type, bool inactive)
		{
			for (Transform t = transform; t != null; t = t._parent)
				if (inactive || t.go.activeInHierarchy)
					foreach (Component c in t.go.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject g in EngineHost.Hierarchy())
			{
				if (!g.activeInHierarchy || g.name != parts[0] || (name.StartsWith("/") && g.transform._parent != null)) continue;
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.children.FirstOrDefault(c => c.go.active && c.name == parts[i]);
				if (t != null) return t.go;
			}
			return null;
		}
	}

	/// <summary>A part of a GameObject; lookups forward to its object.</summary>
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>(bool includeInactive = false) { return go.GetComponentInParent<T>(includeInactive); }
		internal virtual void Cloned() { }
	}

	/// <summary>A component that can be enabled; it takes part in the life cycle.</summary>
	public class Behaviour : Component
	{
		internal bool _enabled = true, awoken, live, started;
		public bool enabled { get { return _enabled; } set { if (_enabled != value) { _enabled = value; EngineHost.Toggled(this); } } }
		internal virtual void Live(bool on) { }
	}

	/// <summary>Base of the game's scripts: life-cycle methods found by reflection, coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartCo(this, routine); }
		public Coroutine StartCoroutine(string methodName, object value = null) { return EngineHost.StartCo(this, methodName, value); }
		public void StopAllCoroutines() { EngineHost.StopCo(this); }
		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>A running coroutine: its routine and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal bool done, eof;
		internal double until;
		internal int frame;
	}

	/// <summary>Position, rotation and scale in a parent; children in sibling order.</summary>
	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 lossyScale { get { return _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls); } }
		public Vector3 position { get { return _parent == null ? lp : _parent.TransformPoint(lp); } set { lp = _parent == null ? value : _parent.InverseTransformPoint(value); } }
		public Quaternion rotation { get { return _parent == null ? lr : _parent.rotation * lr; } set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Transform parent { get { return _parent; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Unscale(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		internal static Vector3 Unscale(Vector3 v, Vector3 s) { return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z); }

		public void Rotate(Vector3 eulers) { lr = lr * Quaternion.Euler(eulers); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 worldPosition) { if ((worldPosition - position).sqrMagnitude > 0f) rotation = Quaternion.LookRotation(worldPosition - position); }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				t = t.children.FirstOrDefault(c => c.go.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) { return Find(n); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t._parent) if (ReferenceEquals(t, p)) return true; return false; }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) { EngineHost.Reparent(this, p, worldPositionStays); }

		internal List<Transform> Siblings { get { return _parent != null ? _parent.children : go.asset ? EngineHost.assets : EngineHost.roots; } }
		public int GetSiblingIndex() { return Siblings.FindIndex(t => ReferenceEquals(t, this)); }
		public void SetSiblingIndex(int index)
		{
			List<Transform> s = Siblings;
			s.RemoveAt(GetSiblingIndex());
			s.Insert(Mathf.Clamp(index, 0, s.Count), this);
		}
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}

	/// <summary>The Transform of UI objects; anchoredPosition is the local x/y.</summary>
	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100f, 100f), anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		internal RectTransform() { }
		/// <summary>
		/// Anchors, pivot and sizeDelta play no part here, because the value is only the local x
		/// and y. In Unity it is measured from the anchor reference point.
		/// </summary>
		public Vector2 anchoredPosition { get { return new Vector2(lp.x, lp.y); } set { lp = new Vector3(value.x, value.y, lp.z); } }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class RequireComponent : Attribute
	{
		internal Type type;
		public RequireComponent(Type requiredComponent) { type = requiredComponent; }
	}
	/// <summary>
	/// The header text is discarded, unlike Unity's attribute, which keeps it in a header field.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
