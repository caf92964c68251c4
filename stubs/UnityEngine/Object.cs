// Stand-in for the game engine: Object, GameObject, Component, Behaviour, MonoBehaviour, coroutines and attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		[NonSerialized] internal int id = ++nextId;
		[NonSerialized] internal bool destroyed;
		string objName = "";

		public virtual string name { get { return objName; } set { objName = value; } }

		public int GetInstanceID() { return id; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return (object)a == (object)b;
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object o)
		{
			if (o == null) return destroyed;
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode() { return id; }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static Object Instantiate(Object original) { return Instantiate(original, Vector3.zero, Quaternion.identity, false); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, position, rotation, true); }

		static Object Instantiate(Object original, Vector3 position, Quaternion rotation, bool place)
		{
			if (original is Material) return new Material((Material)original);
			Component oc = original as Component;
			GameObject src = oc != null ? oc.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = CloneTree(src, null, map);
			root.name = src.name + "(Clone)";
			// The clone is forced active, while Unity keeps the original's active state, so an
			// inactive original gives an inactive clone there.
			root.activeSelf = true;
			if (place) { root.transform.localPosition = position; root.transform.localRotation = rotation; }
			else { root.transform.localPosition = src.transform.position; root.transform.localRotation = src.transform.rotation; }
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			return oc != null ? map[oc] : root;
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			go.layer = src.layer;
			go.activeSelf = src.activeSelf;
			Transform t = go.transform;
			map[src] = go;
			map[src.transform] = t;
			t.localPosition = src.transform.localPosition;
			t.localRotation = src.transform.localRotation;
			t.localScale = src.transform.localScale;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			foreach (Component c in src.components.ToArray())
				if (!(c is Transform)) map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform ch in src.transform.children.ToArray()) CloneTree(ch.gameObject, t, map);
			return go;
		}

		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour) ((Behaviour)to).enabled = ((Behaviour)from).enabled;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					// Every instance field is copied, private ones too, except those marked
					// NonSerialized, delegates and dictionaries; Unity copies only serialized
					// fields and leaves the rest at their initial values.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || typeof(Delegate).IsAssignableFrom(f.FieldType) || typeof(IDictionary).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			if (v is Array) {
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v) l.Add(Remap(e, map));
				return l;
			}
			return v;
		}

		public static void Destroy(Object obj)
		{
			if (obj) Player.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component ? ((Component)obj).gameObject : obj as GameObject;
			if (go) go.transform.root.gameObject.keep = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> r = new List<T>();
			foreach (GameObject go in Player.objects) {
				if (!go.activeInHierarchy) continue;
				if (go is T) r.Add(go as T);
				foreach (Component c in go.components) if (c is T) r.Add(c as T);
			}
			return r.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] a = FindObjectsOfType<T>();
			return a.Length > 0 ? a[0] : null;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfFlag = true;
		internal bool keep;
		public Transform transform;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)Attach(new Transform());
			Player.objects.Add(this);
			foreach (Type t in types) AddComponent(t);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return activeSelfFlag; } internal set { activeSelfFlag = value; } }

		public bool activeInHierarchy
		{
			get { return activeSelfFlag && !destroyed && (transform.parentT == null || transform.parentT.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Only the flag changes: no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value) { activeSelfFlag = value; }

		public bool CompareTag(string t) { return tag == t; }

		internal Component Attach(Component c)
		{
			c.go = this;
			components.Add(c);
			// Awake is queued for the player to run later, whereas Unity calls Awake on an active
			// object before AddComponent or Instantiate returns.
			if (c is MonoBehaviour) Player.pendingAwake.Add((MonoBehaviour)c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type r in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
					if (r != null && GetComponent(r) == null) AddComponent(r);
			Component c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) SetEmptyFields(c);
			return Attach(c);
		}

		static void SetEmptyFields(Component c)
		{
			for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || f.GetValue(c) != null) continue;
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					Type ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (!c.destroyed && c is T) return (T)(object)c;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> r = new List<T>();
			foreach (Component c in components) if (!c.destroyed && c is T) r.Add((T)(object)c);
			return r.ToArray();
		}

		public T GetComponentInChildren<T>()
		{
			T[] a = GetComponentsInChildren<T>();
			return a.Length > 0 ? a[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> r = new List<T>();
			Collect(r, includeInactive);
			return r.ToArray();
		}

		void Collect<T>(List<T> r, bool includeInactive)
		{
			// This object's own components are collected even when it is inactive, while Unity
			// leaves out inactive objects unless includeInactive is set.
			r.AddRange(GetComponents<T>());
			foreach (Transform t in transform.children)
				if (includeInactive || t.gameObject.activeSelf) t.gameObject.Collect(r, includeInactive);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			if (activeInHierarchy) Player.Send(this, methodName, value == null ? null : new object[] { value }, false);
		}

		public static GameObject Find(string name)
		{
			// The whole name must match exactly; Unity also takes a path with slashes and walks
			// the hierarchy.
			foreach (GameObject go in Player.objects) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider collider { get { return go.collider; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public Camera camera { get { return go.camera; } }
		public AudioSource audio { get { return go.audio; } }

		public bool CompareTag(string t) { return go.tag == t; }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine();
			c.owner = this;
			c.routine = routine;
			c.frame = Time.frameCount;
			if (Player.Advance(c)) Player.coroutines.Add(c);
			return c;
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine c in Player.coroutines) if (c.owner == (object)this) c.done = true;
		}

		public void StopCoroutine(Coroutine c) { if (c != null) c.done = true; }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal bool done;
		internal object wait;
		internal float until;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
