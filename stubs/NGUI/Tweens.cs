// Stand-in for NGUI 3.x (the UI toolkit), tweens: EventDelegate, UITweener, TweenPosition, TweenScale, TweenAlpha.
// Begin(go, duration, target) adds (or reuses) the tweener on go; its Update moves the value from where it was to the
// target as frames pass (real time by default, ignoreTimeScale), then it disables itself and runs its onFinished list.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate(Callback call) { mCallback = call; }

	public void Execute() { if (mCallback != null) mCallback(); }
}

// Real-time seconds per frame (not scaled by Time.timeScale), the same for every caller within a frame.
static class NGUIRealTime
{
	static int sFrame = -1;
	static float sTime;
	static float sDelta;

	public static float deltaTime
	{
		get
		{
			int f = Time.frameCount;
			if (f != sFrame)
			{
				float now = Time.realtimeSinceStartup;
				if (sFrame < 0 || f < sFrame || now < sTime) sDelta = Host.FrameSeconds;
				else sDelta = (now - sTime) / (f - sFrame);
				sFrame = f;
				sTime = now;
			}
			return sDelta;
		}
	}
}

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float mFactor;
	AnimationOrTween.Direction mDirection = AnimationOrTween.Direction.Forward;
	bool mRestarted;

	// Puts the tweened value at factor f (0 = from, 1 = to).
	protected abstract void OnUpdate(float f, bool isFinished);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mDirection = AnimationOrTween.Direction.Forward;
		comp.onFinished.Clear();
		comp.mRestarted = true;
		comp.enabled = true;
		return comp;
	}

	// For Begin with no duration: jump to the end at once.
	protected void FinishAtOnce()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		OnUpdate(1f, true);
		enabled = false;
	}

	protected void Update()
	{
		float delta = ignoreTimeScale ? NGUIRealTime.deltaTime : Time.deltaTime;
		float step = duration > 0f ? delta / duration : 1f;
		mFactor += mDirection == AnimationOrTween.Direction.Reverse ? -step : step;
		bool done = mDirection == AnimationOrTween.Direction.Reverse ? mFactor <= 1e-5f : mFactor >= 1f - 1e-5f;   // (float sums)
		if (done) mFactor = mDirection == AnimationOrTween.Direction.Reverse ? 0f : 1f;
		mFactor = mFactor < 0f ? 0f : (mFactor > 1f ? 1f : mFactor);
		OnUpdate(mFactor, done);
		if (!done) return;
		enabled = false;

		// Run the callbacks; they stay for the next run unless one of them began a new tween here or replaced them.
		List<EventDelegate> list = onFinished;
		onFinished = new List<EventDelegate>();
		mRestarted = false;
		for (int i = 0; i < list.Count; i++) list[i].Execute();
		if (!mRestarted && onFinished.Count == 0) onFinished = list;
	}

	// Replaces the finished callbacks with this one.
	public void SetOnFinished(EventDelegate.Callback del)
	{
		onFinished.Clear();
		onFinished.Add(new EventDelegate(del));
	}

	public void PlayForward()
	{
		mDirection = AnimationOrTween.Direction.Forward;
		enabled = true;
	}

	// Back to the start of the current direction, the value put there.
	public void ResetToBeginning()
	{
		mFactor = mDirection == AnimationOrTween.Direction.Reverse ? 1f : 0f;
		OnUpdate(mFactor, false);
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float f, bool isFinished)
	{
		transform.localPosition = f >= 1f ? to : from * (1f - f) + to * f;
	}

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.FinishAtOnce();
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float f, bool isFinished)
	{
		transform.localScale = f >= 1f ? to : from * (1f - f) + to * f;
	}

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		comp.FinishAtOnce();
		return comp;
	}
}

// Tweens the alpha of the widget or panel on its object (or below it).
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIRect Target()
	{
		UIRect r = GetComponent<UIRect>();
		if (r == null) r = GetComponentInChildren<UIRect>();
		return r;
	}

	protected override void OnUpdate(float f, bool isFinished)
	{
		UIRect r = Target();
		if (r != null) r.alpha = f >= 1f ? to : from * (1f - f) + to * f;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIRect r = comp.Target();
		comp.from = r != null ? r.alpha : 1f;
		comp.to = alpha;
		comp.FinishAtOnce();
		return comp;
	}
}
