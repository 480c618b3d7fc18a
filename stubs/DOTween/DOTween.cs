// Stand-in for DOTween 1.1 (DG.Tweening), a small working replacement: DOTween (To, Sequence), the shortcut, settings and
// control extension methods this project's scripts use, and the hidden runner that steps the live tweens.
// The runner is a MonoBehaviour on a "[DOTween]" object made on first use and kept across scenes (DontDestroyOnLoad);
// each frame its Update steps every live tween by Time.deltaTime (by real time for tweens given SetUpdate(true)).
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public class DOTween
	{
		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenRunner runner;

		public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			var t = new TweenerCore<float, float, FloatOptions>(getter, setter, endValue, duration,
				(a, b, f) => f >= 1f ? b : a + (b - a) * f, null);
			Register(t);
			return t;
		}

		public static Sequence Sequence()
		{
			var s = new Sequence();
			Register(s);
			return s;
		}

		internal static void Register(Tween t)
		{
			if (runner == null)
			{
				tweens.Clear();   // tweens of a runner that is gone (host reset) are dropped with it
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<DOTweenRunner>();
				runner.lastRealTime = Time.realtimeSinceStartup;
			}
			tweens.Add(t);
		}

		internal static void Unregister(Tween t) { tweens.Remove(t); }

		internal static void Step(float dt, float realDt)
		{
			Tween[] live = tweens.ToArray();
			for (int i = 0; i < live.Length; i++)
			{
				Tween t = live[i];
				if (t.parent == null && !t.isKilled) t.Update(t.isIndependentUpdate ? realDt : dt);
			}
			tweens.RemoveAll(t => t.isKilled || t.parent != null);
		}

		internal static void RunnerGone(DOTweenRunner r)
		{
			if (runner != r) return;
			runner = null;
			tweens.Clear();
		}
	}

	// The hidden behaviour that steps the tweens each frame.
	sealed class DOTweenRunner : MonoBehaviour
	{
		internal float lastRealTime;

		void Update()
		{
			float now = Time.realtimeSinceStartup;
			float realDt = now >= lastRealTime ? now - lastRealTime : Time.deltaTime;
			lastRealTime = now;
			DOTween.Step(Time.deltaTime, realDt);
		}

		void OnDestroy() { DOTween.RunnerGone(this); }
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var t = new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localPosition, v => target.localPosition = v, endValue, duration,
				(a, b, f) =>
				{
					Vector3 v = f >= 1f ? b : a + (b - a) * f;
					return snapping ? new Vector3((float)Math.Round(v.x), (float)Math.Round(v.y), (float)Math.Round(v.z)) : v;
				}, target);
			DOTween.Register(t);
			return t;
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			var t = new TweenerCore<Vector3, Vector3, VectorOptions>(() => target.localScale, v => target.localScale = v, endValue, duration,
				(a, b, f) => f >= 1f ? b : a + (b - a) * f, target);
			DOTween.Register(t);
			return t;
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>
		/// This appends even after the sequence has started playing, whereas DOTween refuses that
		/// with a warning.
		/// </summary>
		public static Sequence Append(this Sequence s, Tween t) { s.AppendTween(t); return s; }

		public static Sequence Join(this Sequence s, Tween t) { s.JoinTween(t); return s; }

		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

		// true: advance by real time, not scaled by Time.timeScale.
		public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.isIndependentUpdate = isIndependentUpdate; return t; }

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween { t.autoKill = autoKillOnCompletion; return t; }

		// loops: how many times to play (-1 = forever).
		public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
	}

	public static class TweenExtensions
	{
		public static T Pause<T>(this T t) where T : Tween { t.isPlaying = false; return t; }

		// Resumes a paused tween (a completed one stays completed).
		public static T Play<T>(this T t) where T : Tween { t.isPlaying = true; return t; }
	}
}
