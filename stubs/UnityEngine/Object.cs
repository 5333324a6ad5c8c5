// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain C# objects that the player loop in Player.cs runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Plain C# objects mimic Unity's object model. A GameObject joins Player.objects when it is
	/// made, and Player.Frame reads the active and destroyed flags kept here to decide which
	/// components get messages. Instantiate deep-copies a GameObject tree and repoints the copy's
	/// references at the copy.
	/// </summary>
	public class Object
	{
		string mName;
		internal bool destroyed;

		public virtual string name { get { return mName; } set { mName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static Object Instantiate(Object original)
		{
			// Only a GameObject can be instantiated here; a component fails the cast. Unity
			// instead copies the component's GameObject and returns the copy's component.
			return Copy((GameObject)original, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Copy((GameObject)original, null);
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}

		// Copies the object with its components, their lists and its children; references inside the
		// copy to the original's parts are pointed at the copy's.
		static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			bool root = map == null;
			if (root) map = new Dictionary<Object, Object>();
			GameObject go = new GameObject(original.name, false);
			go.active = original.active;
			map[original] = go;
			foreach (Component c in original.components) {
				Component copy = c.Clone();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			go.transform = (Transform)map[original.transform];
			go.transform.children = new List<Transform>();
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, map).transform.SetParent(go.transform);
			if (!root) return go;
			foreach (Object o in map.Values) {
				if (o is GameObject g) Player.Add(g);
				else if (o is Component c) Repoint(c, map);
			}
			return go;
		}

		static void Repoint(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = f.GetValue(c);
					if (value is Object o && map.TryGetValue(o, out Object copy))
						f.SetValue(c, copy);
					else if (value is Array array)
						f.SetValue(c, array.Clone());
					else if (value is ICollection collection)
						f.SetValue(c, Activator.CreateInstance(f.FieldType, collection));
				}
		}

		public static void Destroy(Object obj)
		{
			if (!obj) return;
			// Destruction takes effect at once here, whereas Unity defers it to the end of the
			// frame.
			obj.destroyed = true;
			if (obj is Component c) {
				c.gameObject.components.Remove(c);
			} else if (obj is GameObject go) {
				foreach (Component part in go.components) part.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				if (go.transform.parent) go.transform.parent.children.Remove(go.transform);
				Player.objects.Remove(go);
			}
		}

		public override bool Equals(object o) { return base.Equals(o); }
		public override int GetHashCode() { return base.GetHashCode(); }
	}

	public class GameObject : Object
	{
		internal bool active = true;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name = "GameObject") : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			if (!inScene) return;
			transform = AddComponent<Transform>();
			Player.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (!transform.parent || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes here, and OnEnable arrives on the next Player.Frame. Unity sends
		/// OnEnable during SetActive.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return null;
		}

		public T GetComponentInChildren<T>() where T : class
		{
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null && child.gameObject.active) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T GetComponentInParent<T>() where T : class
		{
			return GetComponent<T>() ?? (transform.parent ? transform.parent.gameObject.GetComponentInParent<T>() : null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool started, live;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		internal virtual bool Live { get { return !destroyed && !gameObject.destroyed && gameObject.activeInHierarchy; } }

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }

		internal Component Clone()
		{
			Component c = (Component)MemberwiseClone();
			c.started = c.live = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal override bool Live { get { return enabled && base.Live; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Player.Message(GetType(), methodName);
			return Player.Start(this, methodName, (IEnumerator)m.Invoke(this, null));
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Player.Start(this, null, routine);
		}

		public void StopCoroutine(string methodName)
		{
			Player.Stop(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		Transform mParent;
		Vector3 mEuler;

		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 localEulerAngles {
			get { return mEuler; }
			set { mEuler = value; rotation = Quaternion.Euler(value); }
		}

		public Transform parent { get { return mParent; } set { SetParent(value); } }

		internal void SetParent(Transform value)
		{
			if (mParent) mParent.children.Remove(this);
			mParent = value;
			if (value) value.children.Add(this);
		}
	}
}
