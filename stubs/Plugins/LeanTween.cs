// Stand-in for the LeanTween plugin: a small tween runner. Each tween moves a value from its
// current (or given) start to a target over a time, with one of the eases the game uses, an
// optional delay, scaled or unscaled time, and a completion callback.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType { linear, easeInQuad, easeInCubic, easeInCirc, easeInBack, easeInOutBack, easeOutElastic, easeSpring }

public class LTDescr
{
	internal GameObject target;
	internal float time, delay, passed;
	internal bool ignoreTimeScale, begun;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;
	internal Func<Vector3> read;
	internal Action<Vector3, float> write;
	internal Vector3 from, to;

	public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setIgnoreTimeScale(bool ignore) { ignoreTimeScale = ignore; return this; }
	public LTDescr setDelay(float seconds) { delay = seconds; return this; }
	public LTDescr setOnComplete(Action complete) { onComplete = complete; return this; }

	internal static float Ease(LeanTweenType type, float t)
	{
		const float back = 1.70158f;
		switch (type)
		{
		case LeanTweenType.easeInQuad: return t * t;
		case LeanTweenType.easeInCubic: return t * t * t;
		case LeanTweenType.easeInCirc: return 1f - (float)Math.Sqrt(1f - t * t);
		case LeanTweenType.easeInBack: return t * t * ((back + 1f) * t - back);
		case LeanTweenType.easeInOutBack:
			float s = back * 1.525f, u = t * 2f;
			if (u < 1f) return 0.5f * u * u * ((s + 1f) * u - s);
			u -= 2f;
			return 0.5f * (u * u * ((s + 1f) * u + s) + 2f);
		case LeanTweenType.easeOutElastic:
			if (t <= 0f || t >= 1f) return t;
			return (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
		case LeanTweenType.easeSpring:
			return (float)((Math.Sin(t * Math.PI * (0.2 + 2.5 * t * t * t)) * Math.Pow(1 - t, 2.2) + t) * (1 + 1.2 * (1 - t)));
		default: return t;
		}
	}

	// Advances the tween by one frame; true once it has finished.
	internal bool Advance()
	{
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delay > 0f)
		{
			delay -= dt;
			return false;
		}
		if (!begun)
		{
			begun = true;
			if (read != null) from = read();
		}
		passed += dt;
		float ratio = time <= 0f ? 1f : Math.Min(1f, passed / time);
		write(from + (to - from) * Ease(ease, ratio), ratio);
		return ratio >= 1f;
	}
}

public class LeanTween : MonoBehaviour
{
	static List<LTDescr> tweens = new List<LTDescr>();
	static LeanTween runner;

	static LTDescr add(GameObject target, float time, Vector3 to, Func<Vector3> read, Action<Vector3, float> write)
	{
		if (runner == null) runner = new GameObject("~LeanTween").AddComponent<LeanTween>();
		LTDescr d = new LTDescr { target = target, time = time, to = to, read = read, write = write };
		tweens.Add(d);
		return d;
	}

	public static LTDescr value(GameObject target, Action<float, float> callOnUpdate, float from, float to, float time)
	{
		LTDescr d = add(target, time, new Vector3(to, 0f, 0f), null, (v, ratio) => callOnUpdate(v.x, ratio));
		d.from = new Vector3(from, 0f, 0f);
		return d;
	}

	public static LTDescr scale(GameObject target, Vector3 to, float time)
	{
		return add(target, time, to, () => target.transform.localScale, (v, r) => target.transform.localScale = v);
	}

	public static LTDescr moveX(RectTransform rect, float to, float time)
	{
		return add(rect.gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(rect.anchoredPosition.x, 0f, 0f), (v, r) => rect.anchoredPosition = new Vector2(v.x, rect.anchoredPosition.y));
	}

	public static LTDescr moveY(RectTransform rect, float to, float time)
	{
		return add(rect.gameObject, time, new Vector3(to, 0f, 0f), () => new Vector3(rect.anchoredPosition.y, 0f, 0f), (v, r) => rect.anchoredPosition = new Vector2(rect.anchoredPosition.x, v.x));
	}

	public static LTDescr rotateZ(GameObject target, float to, float time)
	{
		return add(target, time, new Vector3(to, 0f, 0f), () => new Vector3(target.transform.localEulerAngles.z, 0f, 0f), (v, r) => {
			Vector3 e = target.transform.localEulerAngles;
			target.transform.localEulerAngles = new Vector3(e.x, e.y, v.x);
		});
	}

	public static void cancel(GameObject target)
	{
		tweens.RemoveAll(d => d.target == target);
	}

	public static void cancelAll()
	{
		cancelAll(false);
	}

	public static void cancelAll(bool callComplete)
	{
		List<LTDescr> cancelled = tweens;
		tweens = new List<LTDescr>();
		if (!callComplete) return;
		foreach (LTDescr d in cancelled)
			if (d.onComplete != null) d.onComplete();
	}

	/// <summary>
	/// Tweens advance here, after every script's Update, where LeanTween runs them from its own
	/// Update.
	/// </summary>
	void LateUpdate()
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (!tweens.Contains(d)) continue;
			if (d.target == null)
			{
				tweens.Remove(d);
				continue;
			}
			if (!d.Advance()) continue;
			tweens.Remove(d);
			if (d.onComplete != null) d.onComplete();
		}
	}
}
