// Stand-in for the host's part of the Unity engine: loading a scene by name through a builder the host
// registers, waking its objects, and the frame loop (Start, FixedUpdate and plain physics, Update, Invoke,
// coroutines, LateUpdate, deferred Destroy and level loads), all in scaled game time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal class Invocation { public MonoBehaviour owner; public string method; public float due, repeat; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static bool building;
		static bool inFrame;
		static string pendingLevel;
		static Dictionary<string, Action> builders = new Dictionary<string, Action>();
		internal static List<string> sceneNames = new List<string>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		// The scenes the game is built with, in build order; a builder creates the scene's objects and their field values.
		public static void Register(string sceneName, Action builder)
		{
			if (!sceneNames.Contains(sceneName)) sceneNames.Add(sceneName);
			builders[sceneName] = builder;
		}

		// A fresh engine: no objects, no saved preferences, time and input at rest.
		public static void Reset()
		{
			foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
			objects.Clear(); toDestroy.Clear(); invokes.Clear(); routines.Clear();
			pendingLevel = null;
			PlayerPrefs.DeleteAll();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Debug.History.Clear();
			RenderSettings.fog = false;
		}

		internal static void RequestLoad(string sceneName)
		{
			if (inFrame) pendingLevel = sceneName;
			else Load(sceneName);
		}

		// Clears the scene but what was kept, builds the named scene, then wakes its objects.
		public static void Load(string sceneName)
		{
			foreach (GameObject g in objects.ToList())
				if (!g.transform.root.gameObject.kept) Remove(g);
			if (!sceneNames.Contains(sceneName)) sceneNames.Add(sceneName);
			Application.loadedLevelName = sceneName;
			Application.loadedLevel = sceneNames.IndexOf(sceneName);
			int before = objects.Count;
			Action build;
			building = true;
			try { if (builders.TryGetValue(sceneName, out build)) build(); }
			finally { building = false; }
			foreach (GameObject g in objects.Skip(before).ToList())
				if (g.activeInHierarchy) foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) if (!b.awake) Wake(b);
		}

		static void Remove(GameObject g)
		{
			foreach (GameObject d in g.Tree().ToList())
			{
				d.destroyed = true;
				d.components.ForEach(c => c.destroyed = true);
				objects.Remove(d);
			}
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform);
		}

		internal static void Wake(MonoBehaviour b)
		{
			b.awake = true;
			Call(b, "Awake", null);
			if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "OnEnable", null);
		}

		// An object switched on: scripts that never woke wake, the others are enabled again.
		internal static void Activate(GameObject root)
		{
			foreach (GameObject g in root.Tree().ToList())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
						if (!b.awake) Wake(b);
						else if (b.enabled) Call(b, "OnEnable", null);
		}

		static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; m == null && t != null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			return m;
		}

		// Calls a script's method by name, as the engine does for events and messages; an exception is logged and the game goes on.
		internal static bool Call(MonoBehaviour b, string name, object[] args)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] pass = null;
			if (ps.Length == 1)
			{
				object v = args == null ? null : args[0];
				if (v is IConvertible && ps[0].ParameterType.IsPrimitive) v = Convert.ChangeType(v, ps[0].ParameterType);
				pass = new[] { v };
			}
			try { m.Invoke(b, pass); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			return true;
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object[] args, bool requireReceiver)
		{
			bool received = false;
			foreach (GameObject g in targets.ToList())
				if (g.activeInHierarchy)
					foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>())
						received |= Call(b, name, args);
			if (!received && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		static List<MonoBehaviour> Running()
		{
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();
		}

		static void Each(string eventName)
		{
			foreach (MonoBehaviour b in Running()) if (b && b.enabled && b.gameObject.activeInHierarchy) Call(b, eventName, null);
		}

		internal static void Step(Coroutine c)
		{
			if (!c.owner || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); return; }
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { routines.Remove(c); return; }
			WaitForSeconds w = c.routine.Current as WaitForSeconds;
			c.resumeAt = w == null ? 0 : Time.time + w.seconds;
			c.resumeFrame = Time.frameCount + 1;
		}

		// One frame of the game, dt seconds long before the time scale.
		public static void Frame(float dt = 1 / 60f)
		{
			inFrame = true;
			Time.Advance(dt);
			foreach (MonoBehaviour b in Running()) if (!b.started) { b.started = true; Call(b, "Start", null); }
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (Invocation i in invokes.OrderBy(i => i.due).ToList())
			{
				if (!invokes.Contains(i) || i.due > Time.time) continue;
				if (i.repeat > 0) i.due += i.repeat; else invokes.Remove(i);
				if (i.owner) Call(i.owner, i.method, null); else invokes.Remove(i);
			}
			foreach (Coroutine c in routines.ToList())
				if (routines.Contains(c) && Time.frameCount >= c.resumeFrame && Time.time >= c.resumeAt) Step(c);
			Each("LateUpdate");
			foreach (Object o in toDestroy.ToList())
			{
				GameObject g = o as GameObject;
				if (g) Remove(g);
				else { o.destroyed = true; ((Component)o).gameObject.components.Remove((Component)o); }
			}
			toDestroy.Clear();
			Input.EndFrame();
			inFrame = false;
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}

		public static void Run(float seconds, float dt = 1 / 60f)
		{
			for (int n = (int)Math.Round(seconds / dt); n > 0; n--) Frame(dt);
		}

		// Plays frames until the condition holds or the time (in frames of dt) is up; tells whether it held.
		public static bool RunUntil(Func<bool> condition, float seconds, float dt = 1 / 60f)
		{
			for (float t = 0; t < seconds; t += dt)
			{
				if (condition()) return true;
				Frame(dt);
			}
			return condition();
		}
	}
}
