// Stand-in for the Unity engine's core: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// with Unity's rules for what the game relies on (a destroyed object is false, Destroy at the end of the frame,
// DontDestroyOnLoad, Instantiate copying a hierarchy, messages sent by name, a rotation that is not valid refused).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static void Destroy(Object o) { if (o) Host.toDestroy.Add(o); }

		public static void DontDestroyOnLoad(Object o)
		{
			// Any object is accepted here and its root is the one kept, unlike Unity, which keeps
			// only a root object or a component on one and otherwise just logs a warning.
			GameObject g = o as GameObject ?? (o as Component).gameObject;
			g.transform.root.gameObject.kept = true;
		}

		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject src = c ? c.gameObject : (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = Copy(src, null, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = src.transform.position;
			copy.transform.rotation = src.transform.rotation;
			foreach (KeyValuePair<Object, Object> p in map.ToList())
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			if (!Host.building && copy.activeInHierarchy) Host.Activate(copy);
			return c ? map[c] : copy;
		}

		static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, activeSelf = src.activeSelf };
			map[src] = g;
			map[src.transform] = g.transform;
			if (parent) g.transform.SetParent(parent, false);
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform)) map[c] = g.Add(c.GetType());
			foreach (Transform child in src.transform.children) Copy(child.gameObject, g.transform, map);
			return g;
		}

		// Serialized fields are copied, as the engine does: public ones, [SerializeField] ones, and the engine's own.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || t.Assembly == typeof(Object).Assembly || f.IsDefined(typeof(SerializeField)))) continue;
					// Every instance field that passes the filter is copied whatever its type, and
					// only arrays get a fresh copy; unlike Unity, which skips types it cannot
					// serialize such as Dictionary and gives the clone its own List and
					// serializable class instances, here those are shared with the original.
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Array a = v as Array;
			if (o != null && map.ContainsKey(o)) return map[o];
			if (a == null) return v;
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Host.objects.ToList())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) found.Add(g);
				foreach (Component c in g.components) if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool kept;
		internal List<Component> components = new List<Component>();
		public Transform transform { get; private set; }
		public bool activeSelf { get; internal set; }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			activeSelf = true;
			transform = (Transform)Add(typeof(Transform));
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			// Turning an object off here calls nothing, unlike Unity, which sends OnDisable to its
			// enabled scripts.
			if (activeSelf == value) return;
			activeSelf = value;
			if (value && !Host.building && activeInHierarchy) Host.Activate(this);
		}

		internal Component Add(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = Add(type);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !Host.building && activeInHierarchy) Host.Wake(b);
			return c;
		}

		public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
		public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			foreach (GameObject g in Tree())
				if (includeInactive || g.activeInHierarchy) found.AddRange(g.GetComponents<T>());
			return found.ToArray();
		}

		// This object and its children, depth first, as the hierarchy lists them.
		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform t in transform.children.ToList())
				foreach (GameObject g in t.gameObject.Tree()) yield return g;
		}

		public void SendMessage(string methodName) { Host.Send(new[] { this }, methodName, null, true); }
		public void SendMessage(string methodName, object value) { Host.Send(new[] { this }, methodName, new[] { value }, true); }
		public void BroadcastMessage(string methodName) { Host.Send(Tree(), methodName, null, true); }

		/// <summary>
		/// Only an exact name matches here; Unity also takes a path with '/' and walks the
		/// hierarchy by it.
		/// </summary>
		public static GameObject Find(string name) { return Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
		/// <summary>
		/// A tag that was never defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Host.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		bool enabledSelf = true;
		public bool enabled
		{
			get { return enabledSelf; }
			set
			{
				bool was = enabledSelf;
				enabledSelf = value;
				MonoBehaviour b = this as MonoBehaviour;
				// Setting false calls nothing here, unlike Unity, which sends OnDisable.
				if (value && !was && b != null && b.awake && gameObject.activeInHierarchy) Host.Call(b, "OnEnable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awake, started;

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 }); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The routine starts even on an inactive object here; Unity refuses to start it and
			// logs an error.
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Host.routines.Add(c);
			Host.Step(c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		Quaternion rotationSelf = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		// The engine refuses a rotation that is not valid: it logs an error and keeps the one it had.
		public Quaternion localRotation
		{
			get { return rotationSelf; }
			set
			{
				if (float.IsFinite(value.x) && float.IsFinite(value.y) && float.IsFinite(value.z) && float.IsFinite(value.w)) rotationSelf = value;
				else Debug.LogError("localRotation assign attempt for '" + name + "' is not valid");
			}
		}

		public Transform parent { get { return parentTransform; } }
		public Transform root { get { return parentTransform ? parentTransform.root : this; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p) p.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
		}

		public Vector3 position
		{
			// A parent's scale is ignored here, unlike Unity, where it also scales the child's
			// offset, and where SetParent that keeps the world position adjusts localScale too.
			get { return parentTransform ? parentTransform.position + parentTransform.rotation * localPosition : localPosition; }
			set { localPosition = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position) : value; }
		}

		public Quaternion rotation
		{
			get { return parentTransform ? parentTransform.rotation * localRotation : localRotation; }
			set { localRotation = parentTransform ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point) { if (point != position) rotation = Quaternion.LookRotation(point - position); }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
}
