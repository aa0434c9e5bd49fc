// Stand-in for the Unity engine's modules the scripts call: Time, Input (set by the host), Debug, PlayerPrefs
// (in memory for the run), Application, Screen (1280x800), plain physics (Rigidbody, Collider, Raycast, triggers
// of colliders taken as small spheres, no contacts), Camera, audio, legacy GUI, TextMesh, sprites and Resources.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		/// <summary>
		/// Gives the last frame's deltaTime unsmoothed, where Unity averages it over recent frames.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float time { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			frameCount++;
		}

		internal static void Reset() { timeScale = 1; deltaTime = unscaledDeltaTime = time = 0; frameCount = 0; }
	}

	public enum KeyCode { None, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	// The host sets the player's input before a frame; a press and a release each show for one frame.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static List<Touch> touches = new List<Touch>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool[] held = new bool[3], before = new bool[3];
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

		public static void SetMouseButton(int button, bool down) { held[button] = down; }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return held[button] && !before[button]; }
		public static bool GetMouseButtonUp(int button) { return !held[button] && before[button]; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxisRaw(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		internal static void EndFrame() { held.CopyTo(before, 0); keysDown.Clear(); }

		internal static void Reset()
		{
			mousePosition = Vector3.zero;
			touches.Clear(); axes.Clear(); keysDown.Clear();
			held = new bool[3]; before = new bool[3];
		}
	}

	public static class Debug
	{
		// Every line logged in the run, for the host to read back.
		public static List<string> History = new List<string>();

		public static void Log(object message) { Write("" + message); }
		public static void LogError(object message) { Write("Error: " + message); }

		static void Write(string line)
		{
			History.Add(line);
			Console.WriteLine(line);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		static T Get<T>(string key, T defaultValue)
		{
			object v;
			return prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { Host.RequestLoad(Host.sceneNames[index]); }
		/// <summary>
		/// Only logs the address; Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 800; } }
	}

	public static class RenderSettings
	{
		public static bool fog;
	}

	public static class Resources
	{
		// No assets ship with the game's scripts: a loaded sound is a blank placeholder of that name.
		public static Object Load(string path) { return new AudioClip { name = path }; }
	}

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;

		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }

		/// <summary>
		/// Changes angularVelocity at once, by the torque over mass times this frame's deltaTime,
		/// where Unity adds torque in its next physics step and scales it by the inertia tensor.
		/// </summary>
		public void AddRelativeTorque(Vector3 torque)
		{
			Vector3 w = angularVelocity + transform.rotation * torque / mass * Time.deltaTime;
			if ((constraints & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0;
			if ((constraints & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0;
			angularVelocity = w;
		}

		/// <summary>
		/// Applies no gravity and never turns the transform by angularVelocity, which is only
		/// damped and capped; Unity's physics does both for a body that uses gravity.
		/// </summary>
		internal void Step(float dt)
		{
			velocity = velocity * Mathf.Max(0, 1 - drag * dt);
			angularVelocity = angularVelocity * Mathf.Max(0, 1 - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;
			transform.position = transform.position + velocity * dt;
		}
	}

	public class Collider : Behaviour
	{
		public bool isTrigger;
		public float radius = 0.5f;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent) if (t.GetComponent<Rigidbody>()) return t.GetComponent<Rigidbody>();
				return null;
			}
		}
	}

	public class MeshCollider : Collider { }

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
		public Transform transform { get { return collider.transform; } }
	}

	public static class Physics
	{
		public static HashSet<string> ignoredLayerPairs = new HashSet<string>();
		static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

		/// <summary>
		/// Only records the layer pair: Raycast and Step never read it, unlike Unity, which stops
		/// contacts between those layers.
		/// </summary>
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			string pair = Math.Min(layer1, layer2) + "-" + Math.Max(layer1, layer2);
			if (ignore) ignoredLayerPairs.Add(pair); else ignoredLayerPairs.Remove(pair);
		}

		static List<T> Active<T>() where T : Component
		{
			return Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>())
				.Where(c => !(c is Behaviour) || (c as Behaviour).enabled).ToList();
		}

		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			foreach (Collider c in Active<Collider>())
			{
				Vector3 to = c.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction);
				if (along < 0 || along >= hit.distance || (to - ray.direction * along).magnitude > c.radius) continue;
				hit = new RaycastHit { collider = c, distance = along, point = ray.origin + ray.direction * along };
			}
			return hit.collider != null;
		}

		// Moves the bodies, then tells a trigger and the body that entered it (OnTriggerEnter), as the engine does.
		internal static void Step(float dt)
		{
			foreach (Rigidbody r in Active<Rigidbody>()) r.Step(dt);
			List<Collider> colliders = Active<Collider>();
			HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
			foreach (Collider trigger in colliders.Where(c => c.isTrigger))
				foreach (Collider body in colliders.Where(c => !c.isTrigger && c.attachedRigidbody))
					if (Vector3.Distance(trigger.transform.position, body.transform.position) <= trigger.radius + body.radius)
					{
						Tuple<Collider, Collider> pair = Tuple.Create(trigger, body);
						now.Add(pair);
						if (touching.Contains(pair)) continue;
						Host.Send(new[] { trigger.gameObject }, "OnTriggerEnter", new object[] { body }, false);
						Host.Send(new[] { body.attachedRigidbody.gameObject }, "OnTriggerEnter", new object[] { trigger }, false);
					}
			// Only entry is reported: a pair that parts is dropped here with no OnTriggerExit, and
			// no OnTriggerStay is sent, unlike Unity.
			touching = now;
		}

		internal static void Reset() { ignoredLayerPairs.Clear(); touching.Clear(); }
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				GameObject g = Host.objects.FirstOrDefault(o => o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() && o.GetComponent<Camera>().enabled);
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float h = (float)Math.Tan(30 * Mathf.Deg2Rad) * 2;
			Vector3 v = ScreenToViewportPoint(p);
			Vector3 dir = new Vector3((v.x - 0.5f) * h * Screen.width / Screen.height, (v.y - 0.5f) * h, 1);
			return new Ray(transform.position, transform.rotation * dir);
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }
	public class GUIStyle { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Starts no sound, and isPlaying stays true until Stop, where Unity clears it when a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Debug.Log("AudioSource.PlayClipAtPoint: " + (clip ? clip.name : "none")); }
	}

	// Legacy GUI: a GUITexture's rectangle on screen is its position in screen fractions plus its pixel inset.
	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

		public Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public class GUIText : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}
