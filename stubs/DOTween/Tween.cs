// Stand-in for DOTween 1.1 (DG.Tweening), a small working replacement: Tween, Tweener, TweenerCore, Sequence and their
// time line. Only what this project's scripts use. Live tweens are stepped by one hidden runner behaviour (see DOTween.cs)
// with Time.deltaTime each frame (real time when SetUpdate(true)); they end exactly on their target and loop where asked.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public abstract class ABSSequentiable
	{
	}

	public delegate T DOGetter<T>();
	public delegate void DOSetter<T>(T pNewValue);

	// A tweener of one value read by a getter and written by a setter, from the value it has when the tweener starts to endValue.
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		readonly DOGetter<T1> getter;
		readonly DOSetter<T1> setter;
		readonly T2 endValue;
		readonly Func<T1, T2, float, T1> lerp;   // must give exactly the end value at 1
		T1 startValue;

		internal TweenerCore(DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration, Func<T1, T2, float, T1> lerp, object target)
		{
			this.getter = getter;
			this.setter = setter;
			this.endValue = endValue;
			this.duration = duration;
			this.lerp = lerp;
			this.target = target;
			ease = Ease.OutQuad;
		}

		internal override void ApplyFraction(float frac)
		{
			UnityEngine.Object o = target as UnityEngine.Object;
			if (target != null && o == null) return;   // target destroyed
			if (!started) { started = true; startValue = getter(); }
			setter(lerp(startValue, endValue, EaseMath.Evaluate(ease, frac)));
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	public struct FloatOptions
	{
	}

	struct VectorOptions
	{
	}
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>
	/// Only five of DOTween's ease types exist here, and DOTween's other ease types are not
	/// defined.
	/// </summary>
	public enum Ease { Unset, Linear, OutQuad, InBack, OutBack }

	public enum LoopType { Restart, Yoyo }

	static class EaseMath
	{
		const float S = 1.70158f;

		public static float Evaluate(Ease ease, float t)
		{
			if (t <= 0f) return 0f;
			if (t >= 1f) return 1f;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InBack: return t * t * ((S + 1f) * t - S);
				case Ease.OutBack: t -= 1f; return t * t * ((S + 1f) * t + S) + 1f;
				default: return -t * (t - 2f);   // OutQuad, DOTween's default
			}
		}
	}

	public abstract class Tween : ABSSequentiable
	{
		internal float duration;
		internal Ease ease;
		internal int loops = 1;                  // -1 = forever
		internal LoopType loopType = LoopType.Restart;
		internal bool autoKill = true;
		internal bool isIndependentUpdate;
		internal bool isPlaying = true;
		internal bool isComplete;
		internal bool isKilled;
		internal bool started;
		internal TweenCallback onComplete;
		internal Sequence parent;
		internal object target;
		internal float elapsed;
		int lastLoop = -1;

		// Length on a parent's time line (infinite loops count once there).
		internal float FullDuration { get { return duration * (loops < 0 ? 1 : Math.Max(1, loops)); } }

		// Puts the tween at fraction frac (0..1) of one loop.
		internal abstract void ApplyFraction(float frac);

		// Called when a Restart loop begins again.
		internal virtual void OnLoopRestart() { }

		// Puts the tween at `time` seconds from its start (all loops).
		internal void Goto(float time)
		{
			if (time < 0f) { if (started) { ApplyFraction(0f); lastLoop = 0; } return; }
			bool finite = loops >= 0 || parent != null;
			int n = loops < 0 ? 1 : Math.Max(1, loops);
			int loop;
			float frac;
			if (duration <= 0f) { loop = finite ? n - 1 : 0; frac = 1f; }
			else
			{
				loop = (int)Math.Floor(time / duration);
				if (finite && loop >= n) { loop = n - 1; frac = 1f; }
				else frac = (time - loop * duration) / duration;
			}
			if (loop != lastLoop)
			{
				if (lastLoop >= 0 && loop > lastLoop)
				{
					// finish the loop that was running before starting the next one
					ApplyFraction(loopType == LoopType.Yoyo && (lastLoop & 1) == 1 ? 0f : 1f);
					if (loopType == LoopType.Restart) OnLoopRestart();
				}
				lastLoop = loop;
			}
			if (loopType == LoopType.Yoyo && (loop & 1) == 1) frac = 1f - frac;
			ApplyFraction(frac);
		}

		// One frame of a tween that is not inside a sequence.
		internal void Update(float dt)
		{
			if (isKilled || !isPlaying || isComplete) return;
			UnityEngine.Object o = target as UnityEngine.Object;
			if (target != null && o == null) { isKilled = true; return; }   // target destroyed
			elapsed += dt;
			if (loops >= 0 && elapsed >= FullDuration - 1e-5f) elapsed = FullDuration;   // (float sums)
			Goto(elapsed);
			if (loops >= 0 && elapsed >= FullDuration)
			{
				isComplete = true;
				isPlaying = false;
				if (autoKill) isKilled = true;
				if (onComplete != null) onComplete();
			}
		}
	}

	public abstract class Tweener : Tween
	{
	}

	public sealed class Sequence : Tween
	{
		readonly List<Tween> children = new List<Tween>();
		readonly List<float> starts = new List<float>();
		float lastStart;
		float lastTime;

		internal Sequence() { ease = Ease.Linear; }

		internal void InsertTween(float at, Tween t)
		{
			if (t == null || t.parent != null || t == this) return;
			t.parent = this;
			DOTween.Unregister(t);
			children.Add(t);
			starts.Add(at);
			lastStart = at;
			duration = Math.Max(duration, at + t.FullDuration);
		}

		internal void AppendTween(Tween t) { InsertTween(duration, t); }

		internal void JoinTween(Tween t) { InsertTween(lastStart, t); }

		internal override void ApplyFraction(float frac)
		{
			started = true;
			float time = EaseMath.Evaluate(ease, frac) * duration;
			bool backward = time < lastTime;
			for (int k = 0; k < children.Count; k++)
			{
				int i = backward ? children.Count - 1 - k : k;
				Tween c = children[i];
				float ct = time - starts[i];
				if (ct < 0f && (!c.started || !backward)) continue;   // not reached yet (put back at its start only when going back)
				c.Goto(ct);
				if (ct >= c.FullDuration)
				{
					if (!c.isComplete) { c.isComplete = true; if (c.onComplete != null) c.onComplete(); }
				}
				else c.isComplete = false;
			}
			lastTime = time;
		}

		// Back to the start: children put at their start values, last first.
		internal override void OnLoopRestart()
		{
			for (int i = children.Count - 1; i >= 0; i--)
			{
				Tween c = children[i];
				if (c.started) c.Goto(0f);
				c.isComplete = false;
			}
			lastTime = 0f;
		}
	}
}
