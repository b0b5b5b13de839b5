// Stand-in for DOTween (DG.Tweening): tweens advance on the engine's frames in scaled time, driven
// by a hidden behaviour as DOTween's own component does. The start value is read when a tween
// starts (after its delay), the end value is set exactly at its end, then onComplete runs, and the
// tween is killed unless SetAutoKill(false) keeps it. A tween whose target is destroyed stops, as in
// safe mode.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease
	{
		Linear,
		InSine,
		OutSine,
		OutQuad,
		InQuart,
		OutQuart,
		OutQuint,
		OutExpo,
		InOutExpo,
		OutCirc,
		InBack,
		OutBack,
		InOutBack,
		OutElastic
	}

	public enum LoopType
	{
		Yoyo
	}

	public enum ScrambleMode
	{
		None,
		Numerals
	}

	public class Tween
	{
		public TweenCallback onComplete;
		internal float duration, delay, elapsed;
		internal Ease ease = Ease.OutQuad;
		/// <summary>1, or -1 for an endless yoyo.</summary>
		internal int loops = 1;
		internal UnityEngine.Object target;
		internal Action startup;
		internal Action<float> apply;
		internal bool started, complete, killed, autoKill = true;

		/// <summary>Moves the tween to a time since its creation; returns whether it has ended.</summary>
		internal virtual bool Goto(float time)
		{
			if (killed || complete)
				return true;
			if (!(target is null) && !target)
				return killed = true;
			elapsed = time;
			if (elapsed < delay)
				return false;
			if (!started)
			{
				started = true;
				startup?.Invoke();
			}
			float t = duration <= 0 ? 1 : (elapsed - delay) / duration;
			if (loops == 1 && t >= 1)
			{
				apply?.Invoke(1);
				complete = true;
				onComplete?.Invoke();
				return true;
			}
			int cycle = (int)t;
			float fraction = t - cycle;
			apply?.Invoke(Evaluate(ease, cycle % 2 == 1 ? 1 - fraction : fraction));
			return false;
		}

		static float Evaluate(Ease ease, float t)
		{
			const float c1 = 1.70158f, c2 = c1 * 1.525f, c3 = c1 + 1;
			float u = t - 1;
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
				case Ease.OutSine: return Mathf.Sin(t * Mathf.PI / 2);
				case Ease.InQuart: return t * t * t * t;
				case Ease.OutQuart: return 1 - u * u * u * u;
				case Ease.OutQuint: return 1 + u * u * u * u * u;
				case Ease.OutExpo: return 1 - (float)Math.Pow(2, -10 * t);
				case Ease.InOutExpo: return t < 0.5f ? (float)Math.Pow(2, 20 * t - 10) / 2 : (2 - (float)Math.Pow(2, -20 * t + 10)) / 2;
				case Ease.OutCirc: return (float)Math.Sqrt(1 - u * u);
				case Ease.InBack: return c3 * t * t * t - c1 * t * t;
				case Ease.OutBack: return 1 + c3 * u * u * u + c1 * u * u;
				case Ease.InOutBack:
					return t < 0.5f
						? (float)Math.Pow(2 * t, 2) * ((c2 + 1) * 2 * t - c2) / 2
						: ((float)Math.Pow(2 * t - 2, 2) * ((c2 + 1) * (t * 2 - 2) + c2) + 2) / 2;
				case Ease.OutElastic: return (float)Math.Pow(2, -10 * t) * Mathf.Sin((t * 10 - 0.75f) * 2 * Mathf.PI / 3) + 1;
				default: return 1 - u * u;
			}
		}
	}

	public class Tweener : Tween
	{
	}

	public class Sequence : Tween
	{
		readonly List<(float at, Tween tween)> items = new List<(float, Tween)>();
		float lastStart;

		internal Sequence Add(Tween tween, bool join)
		{
			DOTween.active.Remove(tween);
			lastStart = join ? lastStart : duration;
			items.Add((lastStart, tween));
			duration = Math.Max(duration, lastStart + tween.delay + tween.duration);
			return this;
		}

		/// <summary>
		/// Unlike a DOTween sequence, this one ignores its own delay and ease: its children run on
		/// the raw time elapsed since the sequence started.
		/// </summary>
		internal override bool Goto(float time)
		{
			if (killed || complete)
				return true;
			elapsed = time;
			bool done = true;
			foreach (var (at, tween) in items)
			{
				if (time >= at)
					done &= tween.Goto(time - at);
				else
					done = false;
			}
			if (done)
			{
				complete = true;
				onComplete?.Invoke();
			}
			return done;
		}
	}

	public static class DOTween
	{
		internal static readonly List<Tween> active = new List<Tween>();
		static GameObject driver;

		public static Sequence Sequence() => Add(new Sequence());

		/// <summary>
		/// This only empties the active list. Unlike DOTween's KillAll, it marks no tween as
		/// killed, so a tween that had already completed still answers true to IsComplete.
		/// </summary>
		public static void KillAll() => active.Clear();

		internal static T Add<T>(T tween) where T : Tween
		{
			if (!driver)
			{
				driver = new GameObject("[DOTween]");
				driver.AddComponent<DOTweenComponent>();
				UnityEngine.Object.DontDestroyOnLoad(driver);
			}
			active.Add(tween);
			return tween;
		}

		internal static void Step(float dt)
		{
			foreach (Tween tween in active.ToList())
			{
				if (tween.Goto(tween.elapsed + dt))
				{
					tween.killed |= tween.autoKill;
					active.Remove(tween);
				}
			}
		}

		internal static Tweener Float(UnityEngine.Object target, float duration, Func<float> get, Action<float> set, float end)
		{
			float from = 0;
			return Add(new Tweener { target = target, duration = duration, startup = () => from = get(), apply = t => set(from + (end - from) * t) });
		}

		internal static Tweener Vector(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end)
		{
			Vector3 from = default;
			return Add(new Tweener { target = target, duration = duration, startup = () => from = get(), apply = t => set(Vector3.LerpUnclamped(from, end, t)) });
		}

		/// <summary>Offsets from the start value that fade out and end on it.</summary>
		internal static Tweener Wobble(UnityEngine.Object target, float duration, Func<Vector3> get, Action<Vector3> set, Func<float, Vector3> offset)
		{
			Vector3 from = default;
			var tween = Add(new Tweener { target = target, duration = duration, ease = Ease.Linear, startup = () => from = get() });
			tween.apply = t => set(t >= 1 ? from : from + offset(t) * (1 - t));
			return tween;
		}
	}

	/// <summary>The hidden behaviour that updates the tweens each frame.</summary>
	internal class DOTweenComponent : MonoBehaviour
	{
		void Update() => DOTween.Step(Time.deltaTime);
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween
		{
			t.delay = delay;
			return t;
		}

		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
		{
			// The loop type is ignored, and any count other than 1 loops forever as a yoyo.
			// DOTween instead stops after the given number of loops and treats only -1 as endless.
			t.loops = loops;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween
		{
			t.autoKill = autoKill;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t) => s.Add(t, false);

		public static Sequence Join(this Sequence s, Tween t) => s.Add(t, true);

		public static T Play<T>(this T t) where T : Tween => t;

		/// <summary>False once the tween is killed, as DOTween's safe mode answers.</summary>
		public static bool IsComplete(this Tween t) => t.complete && !t.killed;

		public static void Kill(this Tween t)
		{
			t.killed = true;
			DOTween.active.Remove(t);
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform t, Vector3 end, float duration) =>
			DOTween.Vector(t, duration, () => t.position, v => t.position = v, end);

		public static Tweener DOMoveX(this Transform t, float end, float duration) =>
			DOTween.Float(t, duration, () => t.position.x, v => t.position = new Vector3(v, t.position.y, t.position.z), end);

		public static Tweener DOMoveY(this Transform t, float end, float duration) =>
			DOTween.Float(t, duration, () => t.position.y, v => t.position = new Vector3(t.position.x, v, t.position.z), end);

		public static Tweener DOLocalMove(this Transform t, Vector3 end, float duration) =>
			DOTween.Vector(t, duration, () => t.localPosition, v => t.localPosition = v, end);

		public static Tweener DOLocalMoveX(this Transform t, float end, float duration) =>
			DOTween.Float(t, duration, () => t.localPosition.x, v => t.localPosition.x = v, end);

		public static Tweener DOLocalMoveY(this Transform t, float end, float duration) =>
			DOTween.Float(t, duration, () => t.localPosition.y, v => t.localPosition.y = v, end);

		public static Tweener DOScale(this Transform t, Vector3 end, float duration) =>
			DOTween.Vector(t, duration, () => t.localScale, v => t.localScale = v, end);

		/// <summary>
		/// Tweens only the z angle and sets x and y to 0, whereas DOTween's DORotate tweens all
		/// three angles.
		/// </summary>
		public static Tweener DORotate(this Transform t, Vector3 end, float duration) =>
			DOTween.Float(t, duration, () => t.eulerAngles.z, v => t.eulerAngles = new Vector3(0, 0, v), end.z);

		/// <summary>
		/// Vibrato and randomness are ignored and z is never offset. Each frame picks a new random
		/// x and y offset within strength, and the offset shrinks linearly until the position is
		/// back at the start.
		/// </summary>
		public static Tweener DOShakePosition(this Transform t, float duration, float strength, int vibrato, float randomness) =>
			DOTween.Wobble(t, duration, () => t.position, v => t.position = v,
				f => new Vector3(UnityEngine.Random.Range(-strength, strength), UnityEngine.Random.Range(-strength, strength)));

		/// <summary>
		/// Elasticity is ignored; the punch is a sine wave of vibrato half-waves that fades
		/// linearly back to the start scale.
		/// </summary>
		public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato, float elasticity) =>
			DOTween.Wobble(t, duration, () => t.localScale, v => t.localScale = v, f => punch * Mathf.Sin(f * Mathf.PI * vibrato));

		public static Tweener DORotate(this Rigidbody2D rb, float end, float duration) =>
			DOTween.Float(rb, duration, () => rb.rotation, v => rb.rotation = v, end);

		public static Tweener DOMoveX(this Rigidbody2D rb, float end, float duration) =>
			DOTween.Float(rb, duration, () => rb.position.x, v => rb.position = new Vector2(v, rb.position.y), end);

		public static Tweener DOOrthoSize(this Camera camera, float end, float duration) =>
			DOTween.Float(camera, duration, () => camera.orthographicSize, v => camera.orthographicSize = v, end);

		public static Tweener DOFade(this SpriteRenderer renderer, float end, float duration) =>
			DOTween.Float(renderer, duration, () => renderer.color.a, v => renderer.color.a = v, end);

		public static Tweener DOValue(this Slider slider, float end, float duration) =>
			DOTween.Float(slider, duration, () => slider.value, v => slider.value = v, end);

		/// <summary>Types the text out; the scramble mode is ignored.</summary>
		public static Tweener DOText(this Text text, string end, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None) =>
			DOTween.Float(text, duration, () => 0, v => text.text = end.Substring(0, (int)Math.Round(Mathf.Clamp01(v) * end.Length)), 1);
	}
}
