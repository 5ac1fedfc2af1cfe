// Stand-in for DOTween (DG.Tweening): the shortcuts the game calls. Each tween waits out its delay,
// takes its start value on its next frame, moves linearly to the end value over its duration, ends
// exactly on it, and stops when its target is destroyed.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public enum RotateMode { Fast }

	public class Tweener
	{
		internal UnityEngine.Object target;
		internal float duration, elapsed, delay;
		internal Action begin;
		internal Action<float> apply;

		static List<Tweener> running = new List<Tweener>();
		static bool hooked;

		internal static Tweener Start<T>(UnityEngine.Object target, float duration, Func<T> get, Action<T> set, T end, Func<T, T, float, T> lerp)
		{
			var tween = new Tweener { target = target, duration = duration };
			T start = default(T);
			tween.begin = () => start = get();
			tween.apply = t => set(t >= 1f ? end : lerp(start, end, t));
			running.Add(tween);
			if (!hooked)
			{
				Host.frameHooks.Add(Step);
				hooked = true;
			}
			return tween;
		}

		public Tweener SetDelay(float delay)
		{
			this.delay = delay;
			return this;
		}

		static void Step()
		{
			foreach (var tween in running.ToArray())
			{
				if (!tween.target)
				{
					running.Remove(tween);
					continue;
				}
				if (tween.delay > 0f)
				{
					tween.delay -= Time.deltaTime;
					continue;
				}
				if (tween.elapsed == 0f)
					tween.begin();
				tween.elapsed += Time.deltaTime;
				float t = tween.duration <= 0f ? 1f : Math.Min(1f, tween.elapsed / tween.duration);
				tween.apply(t);
				if (t >= 1f)
					running.Remove(tween);
			}
		}
	}

	public static class ShortcutExtensions
	{
		static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
		static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(Lerp(a.x, b.x, t), Lerp(a.y, b.y, t), Lerp(a.z, b.z, t)); }
		static Color Lerp(Color a, Color b, float t) { return new Color(Lerp(a.r, b.r, t), Lerp(a.g, b.g, t), Lerp(a.b, b.b, t), Lerp(a.a, b.a, t)); }

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return Tweener.Start(target, duration, () => target.localScale, v => target.localScale = v, new Vector3(endValue, endValue, endValue), Lerp);
		}

		/// <summary>
		/// The snapping argument is ignored here; in DOTween, true rounds the tweened values to
		/// whole numbers.
		/// </summary>
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Tweener.Start(target, duration, () => target.localPosition, v => target.localPosition = v, endValue, Lerp);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Start(target, duration, () => target.localPosition.x, v => target.localPosition = new Vector3(v, target.localPosition.y, target.localPosition.z), endValue, Lerp);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Tweener.Start(target, duration, () => target.localPosition.y, v => target.localPosition = new Vector3(target.localPosition.x, v, target.localPosition.z), endValue, Lerp);
		}

		/// <summary>
		/// The mode is ignored here and each Euler angle is lerped on its own, so turning from 350
		/// to 10 degrees runs back through 180; DOTween's RotateMode.Fast turns the shorter way,
		/// through 0.
		/// </summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Tweener.Start(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, Lerp);
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			return Tweener.Start(target, duration, () => target.color, v => target.color = v, endValue, Lerp);
		}

		public static Tweener DOColor(this Text target, Color endValue, float duration)
		{
			return Tweener.Start(target, duration, () => target.color, v => target.color = v, endValue, Lerp);
		}
	}
}
