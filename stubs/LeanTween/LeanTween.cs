// Stand-in for the LeanTween tweening library (LeanTween, LTDescr, LeanTweenType): tweens advance on the engine
// stand-in's frame loop (a hidden "~LeanTween" object's Update) and fire their completion callbacks.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Easing curves and loop kinds.</summary>
public enum LeanTweenType
{
	notUsed, linear,
	easeInQuad, easeOutQuad, easeInOutQuad,
	easeInCubic, easeOutCubic, easeInOutCubic,
	easeInQuart, easeOutQuart, easeInOutQuart,
	easeInQuint, easeOutQuint, easeInOutQuint,
	easeInSine, easeOutSine, easeInOutSine,
	easeInExpo, easeOutExpo, easeInOutExpo,
	easeInCirc, easeOutCirc, easeInOutCirc,
	easeInBounce, easeOutBounce, easeInOutBounce,
	easeInBack, easeOutBack, easeInOutBack,
	easeInElastic, easeOutElastic, easeInOutElastic,
	easeSpring, easeShake, punch,
	once, clamp, pingPong, animationCurve
}

/// <summary>One running tween; the set* calls configure it and return it for chaining.</summary>
public class LTDescr
{
	internal GameObject target;
	internal bool hasTarget;
	internal float time;
	internal float delay;
	internal float passed;
	internal bool started;
	internal bool done;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal LeanTweenType loopType = LeanTweenType.once;
	// Legs still to run after this one; -1 runs forever.
	internal int loopsLeft;
	internal bool backwards;

	// Called once when the tween starts (after its delay) to take the start value; then with the eased ratio 0..1.
	internal Action begin;
	internal Action<float> apply;

	Action onComplete;
	Action<object> onCompleteObject;
	object onCompleteParam;

	/// <summary>The transform of the tweened object (null for a delayed call).</summary>
	public Transform trans;

	/// <summary>Stops this tween without calling its completion callback.</summary>
	public LTDescr cancel()
	{
		LeanTween.Remove(this);
		return this;
	}

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setDelay(float seconds)
	{
		delay = seconds;
		return this;
	}

	public LTDescr setOnComplete(Action action)
	{
		onComplete = action;
		return this;
	}

	public LTDescr setOnComplete(Action<object> action)
	{
		onCompleteObject = action;
		return this;
	}

	public LTDescr setOnCompleteParam(object param)
	{
		onCompleteParam = param;
		return this;
	}

	/// <summary>Runs back and forth; forever unless setRepeat gives the number of legs.</summary>
	public LTDescr setLoopPingPong()
	{
		loopType = LeanTweenType.pingPong;
		if (loopsLeft == 0)
			loopsLeft = -1;
		return this;
	}

	/// <summary>Starts over from the start value each time; forever unless setRepeat gives the count.</summary>
	public LTDescr setLoopClamp()
	{
		loopType = LeanTweenType.clamp;
		if (loopsLeft == 0)
			loopsLeft = -1;
		return this;
	}

	/// <summary>Runs count times in all (-1: forever); a tween with no loop kind set starts over each time.</summary>
	public LTDescr setRepeat(int count)
	{
		loopsLeft = count < 0 ? -1 : Math.Max(0, count - 1);
		if (loopType == LeanTweenType.once)
			loopType = LeanTweenType.clamp;
		return this;
	}

	/// <summary>Advances by dt seconds; returns true when the tween has ended.</summary>
	internal bool Step(float dt)
	{
		if (hasTarget && target == null)
			return true;
		if (delay > 0f)
		{
			delay -= dt;
			if (delay > 0f)
				return false;
			dt = -delay;
			delay = 0f;
		}
		if (!started)
		{
			started = true;
			if (begin != null)
				begin();
		}
		passed += dt;
		float ratio = time <= 0f ? 1f : Math.Min(passed / time, 1f);
		if (apply != null)
			apply(LeanTween.Ease(ease, backwards ? 1f - ratio : ratio));
		if (ratio < 1f)
			return false;
		if (loopsLeft != 0)
		{
			if (loopsLeft > 0)
				loopsLeft--;
			passed = 0f;
			if (loopType == LeanTweenType.pingPong)
				backwards = !backwards;
			return false;
		}
		done = true;
		if (onComplete != null)
			onComplete();
		if (onCompleteObject != null)
			onCompleteObject(onCompleteParam);
		return true;
	}
}

/// <summary>Starts, cancels and queries tweens on game objects.</summary>
public static class LeanTween
{
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static GameObject runnerObject;

	/// <summary>Advances every tween by one frame; called by the hidden runner's Update.</summary>
	internal static void Update(float dt)
	{
		LTDescr[] running = tweens.ToArray();
		foreach (LTDescr d in running)
		{
			if (d.done || !tweens.Contains(d))
				continue;
			if (d.Step(dt))
			{
				d.done = true;
				tweens.Remove(d);
			}
		}
	}

	static LTDescr Add(GameObject go, float time, Action begin, Action<float> apply)
	{
		if (runnerObject == null)
		{
			// A new runner means a fresh engine (or the first tween): tweens of the old one are gone with its objects.
			tweens.Clear();
			runnerObject = new GameObject("~LeanTween");
			runnerObject.AddComponent<LeanTweenRunner>();
			UnityEngine.Object.DontDestroyOnLoad(runnerObject);
		}
		LTDescr d = new LTDescr();
		d.target = go;
		d.hasTarget = go != null;
		d.trans = go != null ? go.transform : null;
		d.time = time;
		d.begin = begin;
		d.apply = apply;
		tweens.Add(d);
		return d;
	}

	internal static void Remove(LTDescr d)
	{
		d.done = true;
		tweens.Remove(d);
	}

	/// <summary>Stops every tween on the object without calling their completion callbacks.</summary>
	public static void cancel(GameObject go)
	{
		if (go == null)
			return;
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.hasTarget && d.target == go)
			{
				d.done = true;
				tweens.Remove(d);
			}
		}
	}

	/// <summary>Whether a tween (running or waiting for its delay) is on the object.</summary>
	public static bool isTweening(GameObject go)
	{
		if (go == null)
			return false;
		foreach (LTDescr d in tweens)
			if (d.hasTarget && d.target == go && !d.done)
				return true;
		return false;
	}

	/// <summary>Calls the callback after the given seconds.</summary>
	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, delayTime, null, null).setOnComplete(callback);
	}

	/// <summary>Calls the callback with the setOnCompleteParam value after the given seconds.</summary>
	public static LTDescr delayedCall(float delayTime, Action<object> callback)
	{
		return Add(null, delayTime, null, null).setOnComplete(callback);
	}

	/// <summary>Feeds the callback values from "from" to "to" over the time.</summary>
	public static LTDescr value(GameObject go, Action<float> callOnUpdate, float from, float to, float time)
	{
		return Add(go, time, null, r => callOnUpdate(from + (to - from) * r));
	}

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		Vector3 from = Vector3.zero;
		return Add(go, time, () => from = t.localScale, r => t.localScale = Lerp(from, to, r));
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		Vector3 from = Vector3.zero;
		return Add(go, time, () => from = t.position, r => t.position = Lerp(from, to, r));
	}

	public static LTDescr moveX(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.position.x, r => { Vector3 p = t.position; p.x = from + (to - from) * r; t.position = p; });
	}

	public static LTDescr moveY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.position.y, r => { Vector3 p = t.position; p.y = from + (to - from) * r; t.position = p; });
	}

	public static LTDescr moveZ(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.position.z, r => { Vector3 p = t.position; p.z = from + (to - from) * r; t.position = p; });
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		Vector3 from = Vector3.zero;
		return Add(go, time, () => from = t.localPosition, r => t.localPosition = Lerp(from, to, r));
	}

	public static LTDescr moveLocalX(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.localPosition.x, r => { Vector3 p = t.localPosition; p.x = from + (to - from) * r; t.localPosition = p; });
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.localPosition.y, r => { Vector3 p = t.localPosition; p.y = from + (to - from) * r; t.localPosition = p; });
	}

	/// <summary>Turns to the given world Euler angles.</summary>
	public static LTDescr rotate(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		Vector3 from = Vector3.zero;
		return Add(go, time, () => from = t.eulerAngles, r => t.eulerAngles = LerpAngles(from, to, r));
	}

	/// <summary>Turns to the given local Euler angles.</summary>
	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		Vector3 from = Vector3.zero;
		return Add(go, time, () => from = t.localEulerAngles, r => t.localEulerAngles = LerpAngles(from, to, r));
	}

	public static LTDescr rotateY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.localEulerAngles.y, r => { Vector3 e = t.localEulerAngles; e.y = Mathf.LerpAngle(from, to, r); t.localEulerAngles = e; });
	}

	public static LTDescr rotateZ(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		float from = 0f;
		return Add(go, time, () => from = t.localEulerAngles.z, r => { Vector3 e = t.localEulerAngles; e.z = Mathf.LerpAngle(from, to, r); t.localEulerAngles = e; });
	}

	/// <summary>Turns by the given degrees about the axis (in the object's own space), relative to where it starts.</summary>
	public static LTDescr rotateAround(GameObject go, Vector3 axis, float add, float time)
	{
		Transform t = go.transform;
		Quaternion from = Quaternion.identity;
		return Add(go, time, () => from = t.localRotation, r => t.localRotation = from * Quaternion.AngleAxis(add * r, axis));
	}

	/// <summary>Fades a sprite (or a renderer's material colour) to the given alpha.</summary>
	public static LTDescr alpha(GameObject go, float to, float time)
	{
		SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
		Renderer renderer = go.GetComponent<Renderer>();
		float from = 0f;
		return Add(go, time,
			() => from = sprite != null ? sprite.color.a : (renderer != null && renderer.material != null ? renderer.material.color.a : 1f),
			r =>
			{
				float a = from + (to - from) * r;
				if (sprite != null)
				{
					Color c = sprite.color;
					c.a = a;
					sprite.color = c;
				}
				else if (renderer != null && renderer.material != null)
				{
					Color c = renderer.material.color;
					c.a = a;
					renderer.material.color = c;
				}
			});
	}

	static Vector3 Lerp(Vector3 a, Vector3 b, float r)
	{
		return new Vector3(a.x + (b.x - a.x) * r, a.y + (b.y - a.y) * r, a.z + (b.z - a.z) * r);
	}

	static Vector3 LerpAngles(Vector3 a, Vector3 b, float r)
	{
		return new Vector3(Mathf.LerpAngle(a.x, b.x, r), Mathf.LerpAngle(a.y, b.y, r), Mathf.LerpAngle(a.z, b.z, r));
	}

	/// <summary>The eased ratio for a linear ratio t in 0..1 (overshooting eases leave 0..1 on the way).</summary>
	internal static float Ease(LeanTweenType type, float t)
	{
		const float PI = (float)Math.PI;
		const float back = 1.70158f;
		switch (type)
		{
			case LeanTweenType.easeInQuad: return t * t;
			case LeanTweenType.easeOutQuad: return 1f - (1f - t) * (1f - t);
			case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
			case LeanTweenType.easeInCubic: return t * t * t;
			case LeanTweenType.easeOutCubic: return 1f - Pow(1f - t, 3);
			case LeanTweenType.easeInOutCubic: return t < 0.5f ? 4f * t * t * t : 1f - Pow(-2f * t + 2f, 3) / 2f;
			case LeanTweenType.easeInQuart: return Pow(t, 4);
			case LeanTweenType.easeOutQuart: return 1f - Pow(1f - t, 4);
			case LeanTweenType.easeInOutQuart: return t < 0.5f ? 8f * Pow(t, 4) : 1f - Pow(-2f * t + 2f, 4) / 2f;
			case LeanTweenType.easeInQuint: return Pow(t, 5);
			case LeanTweenType.easeOutQuint: return 1f - Pow(1f - t, 5);
			case LeanTweenType.easeInOutQuint: return t < 0.5f ? 16f * Pow(t, 5) : 1f - Pow(-2f * t + 2f, 5) / 2f;
			case LeanTweenType.easeInSine: return 1f - (float)Math.Cos(t * PI / 2f);
			case LeanTweenType.easeOutSine: return (float)Math.Sin(t * PI / 2f);
			case LeanTweenType.easeInOutSine: return -((float)Math.Cos(PI * t) - 1f) / 2f;
			case LeanTweenType.easeInExpo: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * t - 10);
			case LeanTweenType.easeOutExpo: return t >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * t);
			case LeanTweenType.easeInOutExpo:
				if (t <= 0f || t >= 1f) return t;
				return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2f : (2f - (float)Math.Pow(2, -20 * t + 10)) / 2f;
			case LeanTweenType.easeInCirc: return 1f - (float)Math.Sqrt(1f - t * t);
			case LeanTweenType.easeOutCirc: return (float)Math.Sqrt(1f - (t - 1f) * (t - 1f));
			case LeanTweenType.easeInOutCirc:
				return t < 0.5f ? (1f - (float)Math.Sqrt(1f - 4f * t * t)) / 2f : ((float)Math.Sqrt(1f - Pow(-2f * t + 2f, 2)) + 1f) / 2f;
			case LeanTweenType.easeOutBounce: return BounceOut(t);
			case LeanTweenType.easeInBounce: return 1f - BounceOut(1f - t);
			case LeanTweenType.easeInOutBounce: return t < 0.5f ? (1f - BounceOut(1f - 2f * t)) / 2f : (1f + BounceOut(2f * t - 1f)) / 2f;
			case LeanTweenType.easeInBack: return (back + 1f) * t * t * t - back * t * t;
			case LeanTweenType.easeOutBack: return 1f + (back + 1f) * Pow(t - 1f, 3) + back * Pow(t - 1f, 2);
			case LeanTweenType.easeInOutBack:
			{
				const float c = back * 1.525f;
				return t < 0.5f ? (Pow(2f * t, 2) * ((c + 1f) * 2f * t - c)) / 2f
					: (Pow(2f * t - 2f, 2) * ((c + 1f) * (t * 2f - 2f) + c) + 2f) / 2f;
			}
			case LeanTweenType.easeInElastic:
				if (t <= 0f || t >= 1f) return t;
				return -(float)Math.Pow(2, 10 * t - 10) * (float)Math.Sin((t * 10f - 10.75f) * (2f * PI / 3f));
			case LeanTweenType.easeOutElastic:
				if (t <= 0f || t >= 1f) return t;
				return (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t * 10f - 0.75f) * (2f * PI / 3f)) + 1f;
			case LeanTweenType.easeInOutElastic:
			{
				if (t <= 0f || t >= 1f) return t;
				const float c = 2f * PI / 4.5f;
				return t < 0.5f ? -((float)Math.Pow(2, 20 * t - 10) * (float)Math.Sin((20f * t - 11.125f) * c)) / 2f
					: ((float)Math.Pow(2, -20 * t + 10) * (float)Math.Sin((20f * t - 11.125f) * c)) / 2f + 1f;
			}
			case LeanTweenType.easeSpring:
				return 1f - (float)Math.Cos(t * PI * 2.5f) * (float)Math.Pow(1f - t, 2.2f);
			// A shake and a punch go out and come back: they end where they started.
			case LeanTweenType.easeShake: return (float)Math.Sin(t * PI * 4f) * (1f - t);
			case LeanTweenType.punch: return (float)Math.Sin(t * PI) * (1f - t * 0.5f);
			case LeanTweenType.pingPong: return t < 0.5f ? 2f * t : 2f - 2f * t;
			default: return t;
		}
	}

	static float Pow(float v, int p)
	{
		float r = 1f;
		for (int i = 0; i < p; i++)
			r *= v;
		return r;
	}

	static float BounceOut(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}

/// <summary>The hidden object that advances the tweens each frame.</summary>
internal sealed class LeanTweenRunner : MonoBehaviour
{
	void Update()
	{
		LeanTween.Update(Time.deltaTime);
	}
}
