// Stand-in for the iTween tweening plug-in: a component on the target that tweens its position (or along a path), rotation, scale, alpha or a value over scaled game time (linear easing).
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeInQuart, easeOutQuart, easeInOutSine, easeOutElastic, easeInOutElastic }
	public enum LoopType { none, loop, pingPong }
	enum K { Move, Rotate, Scale, Fade, Value, Punch }
	K k;
	Hashtable h;
	float time, delay, t;
	bool on, set, dead;
	LoopType loop;
	Vector3 a, b;
	Transform[] path;

	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo(GameObject g, Hashtable h) => Add(g, h, K.Move);
	public static void RotateTo(GameObject g, Hashtable h) => Add(g, h, K.Rotate);
	public static void ScaleTo(GameObject g, Hashtable h) => Add(g, h, K.Scale);
	public static void ScaleFrom(GameObject g, Hashtable h) => Add(g, h, K.Scale, true);
	public static void FadeTo(GameObject g, Hashtable h) => Add(g, h, K.Fade);
	public static void FadeFrom(GameObject g, Hashtable h) => Add(g, h, K.Fade, true);
	public static void ValueTo(GameObject g, Hashtable h) => Add(g, h, K.Value);
	public static void PunchRotation(GameObject g, Hashtable h) => Add(g, h, K.Punch);
	public static void Stop(GameObject g) => Stop(g, -1);

	static void Stop(GameObject g, int k)
	{
		foreach (var o in g.GetComponents<iTween>())
			if (k < 0 || o.k == (K)k) { o.dead = true; Destroy(o); }
	}

	static float F(Hashtable h, string key, float d) => h.Contains(key) ? Convert.ToSingle(h[key]) : d;

	static void Add(GameObject g, Hashtable h, K k, bool from = false)
	{
		Stop(g, (int)k);
		var o = g.AddComponent<iTween>();
		o.k = k; o.h = h;
		o.time = F(h, "time", 1);
		o.delay = F(h, "delay", 0);
		o.loop = h["looptype"] is LoopType l ? l : LoopType.none;
		o.path = h["path"] as Transform[];
		if (k == K.Value) { o.set = true; o.a.x = F(h, "from", 0); o.b.x = F(h, "to", 0); }
		else if (from) { o.set = true; o.b = o.Get(); o.a = o.C(o.b); o.Apply(0); }
	}

	Vector3 C(Vector3 v)
	{
		if (k == K.Fade) return new Vector3(F(h, "alpha", F(h, "a", v.x)), 0, 0);
		return new Vector3(F(h, "x", v.x), F(h, "y", v.y), F(h, "z", v.z));
	}

	Vector3 Get() => k == K.Fade ? new Vector3(A(-1), 0, 0) : k == K.Scale ? transform.localScale : k == K.Move ? transform.position : transform.eulerAngles;

	float A(float v)
	{
		var g = GetComponent<GUITexture>();
		var s = GetComponent<SpriteRenderer>();
		var u = GetComponent<Graphic>();
		Color c = g ? g.color : s ? s.color : u ? u.color : Color.white;
		if (v < 0) return c.a;
		c.a = v;
		if (g) g.color = c; else if (s) s.color = c; else if (u) u.color = c;
		return v;
	}

	void Apply(float p)
	{
		Vector3 v = p < 1 ? Vector3.Lerp(a, b, p) : b;
		switch (k)
		{
			case K.Move:
				if (path != null && path.Length > 0)
				{
					int n = path.Length - 1, i = Mathf.Min((int)(p * n), Mathf.Max(n - 1, 0));
					v = Vector3.Lerp(path[i].position, path[Mathf.Min(i + 1, n)].position, p * n - i);
					if (h["orienttopath"] is true) transform.LookAt(v);
				}
				transform.position = v;
				break;
			case K.Rotate: transform.eulerAngles = p >= 1 ? b : new Vector3(Mathf.LerpAngle(a.x, b.x, p), Mathf.LerpAngle(a.y, b.y, p), Mathf.LerpAngle(a.z, b.z, p)); break;
			case K.Punch: transform.eulerAngles = a + b * (Mathf.Sin(p * 6 * Mathf.PI) * (1 - p)); break;
			case K.Scale: transform.localScale = v; break;
			case K.Fade: A(v.x); break;
			case K.Value: gameObject.SendMessage((string)h["onupdate"], v.x); break;
		}
	}

	void Update()
	{
		if (dead || (delay -= Time.deltaTime) > 0) return;
		if (!on)
		{
			on = true;
			if (!set) { a = Get(); b = C(k == K.Punch ? Vector3.zero : a); }
		}
		t += Time.deltaTime;
		// Every tween is linear here, since "easetype" is never read, where iTween applies the
		// named curve and defaults to easeOutExpo; "oncomplete" is never sent either.
		float p = time > 0 ? Mathf.Clamp01(t / time) : 1;
		Apply(p);
		if (p < 1) return;
		if (loop == LoopType.none) { dead = true; Destroy(this); return; }
		t = 0;
		if (loop == LoopType.pingPong) (a, b) = (b, a);
	}
}
