// Stand-in for NGUI's tweens and animators: UITweener with TweenAlpha, TweenScale, TweenPosition and TweenColor (they
// advance on the frame loop while enabled and run onFinished at the end), UISpriteAnimation and UIAnchor.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Moves a value from "from" to "to" over duration seconds after delay, while enabled.</summary>
public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }
	public enum Style { Once, Loop, PingPong }

	/// <summary>The tween whose onFinished list is running.</summary>
	public static UITweener current;

	public Method method = Method.Linear;
	public Style style = Style.Once;
	/// <summary>Shapes the eased value; none (the default) leaves it as it is (a straight line from 0 to 1).</summary>
	public AnimationCurve animationCurve;
	public bool ignoreTimeScale = true;
	public float delay;
	public float duration = 1f;
	/// <summary>Makes the ease-in and ease-out curves steeper.</summary>
	public bool steeperCurves;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted;
	float mStartTime;
	float mDuration;
	float mAmountPerDelta = 1000f;
	float mFactor;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	/// <summary>How far along the tween is, 0..1.</summary>
	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	protected virtual void Update()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		float time = ignoreTimeScale ? Time.unscaledTime : Time.time;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = time + delay;
		}
		if (time < mStartTime)
			return;
		mFactor += amountPerDelta * dt;
		if (style == Style.Loop)
		{
			if (mFactor > 1f)
				mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}
		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			UITweener previous = current;
			current = this;
			try
			{
				EventDelegate.Execute(onFinished);
			}
			finally
			{
				current = previous;
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>Applies the value at factor (0..1) through the easing method and curve.</summary>
	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		const float pi2 = Mathf.PI * 2f;
		switch (method)
		{
			case Method.EaseIn:
				val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
				if (steeperCurves) val *= val;
				break;
			case Method.EaseOut:
				val = Mathf.Sin(0.5f * Mathf.PI * val);
				if (steeperCurves) { val = 1f - val; val = 1f - val * val; }
				break;
			case Method.EaseInOut:
				val = val - Mathf.Sin(val * pi2) / pi2;
				if (steeperCurves)
				{
					val = val * 2f - 1f;
					float sign = Mathf.Sign(val);
					val = 1f - Mathf.Abs(val);
					val = 1f - val * val;
					val = sign * val * 0.5f + 0.5f;
				}
				break;
			case Method.BounceIn:
				val = 1f - Bounce(1f - val);
				break;
			case Method.BounceOut:
				val = Bounce(val);
				break;
		}
		OnUpdate(animationCurve != null ? animationCurve.Evaluate(val) : val, isFinished);
	}

	static float Bounce(float val)
	{
		if (val < 0.363636f) return 7.5685f * val * val;
		if (val < 0.727272f) { val -= 0.545454f; return 7.5625f * val * val + 0.75f; }
		if (val < 0.90909f) { val -= 0.818181f; return 7.5625f * val * val + 0.9375f; }
		val -= 0.9545454f;
		return 7.5625f * val * val + 0.984375f;
	}

	/// <summary>Applies the eased value; each tween kind sets its property.</summary>
	protected virtual void OnUpdate(float factor, bool isFinished) { }

	/// <summary>Plays forward (to "to") or backward (to "from") from where it is.</summary>
	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward)
			mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
		Update();
	}

	public void Play() { Play(true); }
	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	/// <summary>Goes back to the start of its current direction and waits out the delay again.</summary>
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	/// <summary>The tween of type T on go (added if missing), set to play from the start over duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.FindComponent(typeof(T)) as T;
		if (comp == null)
			comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

/// <summary>Tweens the alpha of the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect Target { get { return gameObject.FindComponent(typeof(UIRect)) as UIRect; } }

	public float value
	{
		get { UIRect r = Target; return r != null ? r.alpha : 1f; }
		set { UIRect r = Target; if (r != null) r.alpha = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Mathf.Lerp(from, to, factor); }

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>Tweens its object's local scale.</summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.value;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>Tweens its object's local (or world) position.</summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;
	public bool worldSpace;

	public Vector3 value
	{
		get { return worldSpace ? transform.position : transform.localPosition; }
		set { if (worldSpace) transform.position = value; else transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.value;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

/// <summary>Tweens the colour of the widget on its object.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	UIWidget Target { get { return gameObject.FindComponent(typeof(UIWidget)) as UIWidget; } }

	public Color value
	{
		get { UIWidget w = Target; return w != null ? w.color : Color.black; }
		set { UIWidget w = Target; if (w != null) w.color = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) { value = Color.Lerp(from, to, factor); }
}

/// <summary>Plays the atlas sprites named namePrefix... on the object's sprite, one after another, in name order.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	/// <summary>Called when a non-looping animation has shown its last frame.</summary>
	public EventDelegate.Callback onFinished;

	readonly List<string> mSpriteNames = new List<string>();
	bool mActive = true;
	int mIndex;
	float mDelta;

	public bool isPlaying { get { return mActive; } }

	public int frames { get { RebuildSpriteList(); return mSpriteNames.Count; } }

	UISprite Sprite { get { return gameObject.FindComponent(typeof(UISprite)) as UISprite; } }

	void RebuildSpriteList()
	{
		mSpriteNames.Clear();
		UISprite sprite = Sprite;
		if (sprite == null || sprite.atlas == null)
			return;
		foreach (UISpriteData sd in sprite.atlas.spriteList)
			if (sd != null && (string.IsNullOrEmpty(namePrefix) || sd.name.StartsWith(namePrefix, StringComparison.Ordinal)))
				mSpriteNames.Add(sd.name);
		mSpriteNames.Sort(StringComparer.Ordinal);
	}

	void Start() { RebuildSpriteList(); }

	void Update()
	{
		if (!mActive || framesPerSecond <= 0)
			return;
		if (mSpriteNames.Count == 0)
			RebuildSpriteList();
		if (mSpriteNames.Count <= 1)
			return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mDelta >= rate && mActive)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				if (loop)
				{
					mIndex = 0;
				}
				else
				{
					mIndex = mSpriteNames.Count - 1;
					mActive = false;
					if (onFinished != null)
						onFinished();
					break;
				}
			}
			Sprite.spriteName = mSpriteNames[mIndex];
		}
	}

	public void Play() { mActive = true; }
	public void Pause() { mActive = false; }

	/// <summary>Back to the first frame, playing.</summary>
	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		UISprite sprite = Sprite;
		if (sprite != null && mSpriteNames.Count > 0)
			sprite.spriteName = mSpriteNames[0];
	}
}

/// <summary>Keeps its object at a side of a container widget (or of the screen), plus a pixel offset.</summary>
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Side side = Side.Center;
	public GameObject container;
	/// <summary>Place once, then switch off.</summary>
	public bool runOnlyOnce = true;
	public Vector2 relativeOffset = Vector2.zero;
	public Vector2 pixelOffset = Vector2.zero;

	void Update()
	{
		Vector3 min, max;
		UIWidget w = container != null ? container.FindComponent(typeof(UIWidget)) as UIWidget : null;
		if (w != null)
		{
			Vector3[] c = w.worldCorners;
			min = c[0];
			max = c[2];
		}
		else if (container == null)
		{
			min = new Vector3(-0.5f * Screen.width, -0.5f * Screen.height, 0f);
			max = -min;
		}
		else
		{
			if (runOnlyOnce)
				enabled = false;
			return;
		}
		float fx = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f
			: (side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f);
		float fy = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f
			: (side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f);
		float width = max.x - min.x, height = max.y - min.y;
		Vector3 p = new Vector3(min.x + width * (fx + relativeOffset.x), min.y + height * (fy + relativeOffset.y), transform.position.z);
		transform.position = p;
		if (pixelOffset != Vector2.zero)
			transform.localPosition += new Vector3(pixelOffset.x, pixelOffset.y, 0f);
		if (runOnlyOnce)
			enabled = false;
	}
}
