// Stand-in for the iTween tweening plug-in: ValueTo (float, Vector3, Rect) with its callbacks, Hash, Stop, StopByName.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// Only nine of iTween's ease types exist here; an easetype string naming any other falls back
	/// to easeOutExpo, iTween's own default.
	/// </summary>
	public enum EaseType { linear, easeInCubic, easeOutCubic, easeInOutCubic, easeOutQuad, easeInOutQuad, easeOutExpo, easeOutBounce, easeOutElastic }

	static List<iTween> running = new List<iTween>();
	Hashtable args;
	string tweenName;
	object from, to;
	float time, delay, runningTime;
	EaseType ease;
	bool started, stopped;

	public static Hashtable Hash(params object[] pairs)
	{
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < pairs.Length; i += 2) h[pairs[i]] = pairs[i + 1];
		return h;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = target.AddComponent<iTween>();
		// Only name, from, to, time, delay, easetype and the on* callbacks with their target keys
		// are read; iTween's looptype and ignoretimescale have no effect here.
		t.args = new Hashtable(args, StringComparer.OrdinalIgnoreCase);
		t.tweenName = t.args["name"] as string;
		t.from = t.args["from"];
		t.to = t.args["to"];
		t.time = t.args.ContainsKey("time") ? Convert.ToSingle(t.args["time"]) : 1f;
		t.delay = t.args.ContainsKey("delay") ? Convert.ToSingle(t.args["delay"]) : 0f;
		object e = t.args["easetype"];
		if (e is EaseType) t.ease = (EaseType)e;
		else if (!Enum.TryParse(e as string, out t.ease)) t.ease = EaseType.easeOutExpo;
		running.Add(t);
	}

	public static void Stop()
	{
		foreach (iTween t in running.ToArray()) t.Kill();
	}

	public static void StopByName(GameObject target, string name)
	{
		foreach (iTween t in running.ToArray())
			if (t.gameObject == target && t.tweenName == name) t.Kill();
	}

	void Kill()
	{
		stopped = true;
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		running.Remove(this);
	}

	void Callback(string key, object value, bool withValue)
	{
		string method = args[key] as string;
		if (method == null) return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		if (withValue) target.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		else target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	void Update()
	{
		if (stopped) return;
		if (delay > 0) {
			delay -= Time.deltaTime;
			return;
		}
		if (!started) {
			started = true;
			Callback("onstart", null, false);
			if (stopped) return;
		}
		bool done = runningTime >= time;
		Callback("onupdate", Value(done ? 1f : Ease(ease, runningTime / time)), true);
		runningTime += Time.deltaTime;
		if (done && !stopped) {
			Kill();
			Callback("oncomplete", null, false);
		}
	}

	object Value(float f)
	{
		// Any value that is not a Vector3 or Rect is converted to float, so a Vector2 or Color,
		// which iTween's ValueTo also tweens, throws here.
		if (from is Vector3) return (Vector3)from + ((Vector3)to - (Vector3)from) * f;
		if (from is Rect) {
			Rect a = (Rect)from, b = (Rect)to;
			return new Rect(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.width + (b.width - a.width) * f, a.height + (b.height - a.height) * f);
		}
		float s = Convert.ToSingle(from);
		return s + (Convert.ToSingle(to) - s) * f;
	}

	static float Ease(EaseType e, float t)
	{
		switch (e) {
			case EaseType.easeInCubic: return t * t * t;
			case EaseType.easeOutCubic: return 1 - Cube(1 - t);
			case EaseType.easeInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - Cube(2 - 2 * t) / 2;
			case EaseType.easeOutQuad: return 1 - (1 - t) * (1 - t);
			case EaseType.easeInOutQuad: return t < 0.5f ? 2 * t * t : 1 - (2 - 2 * t) * (2 - 2 * t) / 2;
			case EaseType.easeOutExpo: return 1 - (float)Math.Pow(2, -10 * t);
			case EaseType.easeOutElastic: return t <= 0 ? 0 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * 2 * Math.PI / 3) + 1);
			case EaseType.easeOutBounce:
				if (t < 1 / 2.75f) return 7.5625f * t * t;
				if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
				if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
				t -= 2.625f / 2.75f;
				return 7.5625f * t * t + 0.984375f;
			default: return t;
		}
	}

	static float Cube(float x) { return x * x * x; }
}
