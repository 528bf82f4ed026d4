// Stand-in for NGUI's UITweener and TweenPosition (the UI kit is not available here).
using System;
using UnityEngine;

public class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

	public Method method = Method.Linear;
	/// <summary>Seconds to wait before the tween moves.</summary>
	public float delay;
	/// <summary>Seconds the tween takes, after the delay.</summary>
	public float duration = 1f;

	bool mPlaying;
	float mElapsed;

	/// <summary>Plays the tween from its start: delay, then duration.</summary>
	public void PlayForward()
	{
		mElapsed = 0f;
		mPlaying = true;
		enabled = true;
	}

	// Advances by Time.deltaTime; the last step lands exactly on the end.
	protected void Update()
	{
		if (!mPlaying) return;
		mElapsed += Time.deltaTime;
		float t = mElapsed - delay;
		if (t < 0f) return;
		float f = duration > 0f ? Math.Min(1f, t / duration) : 1f;
		if (f >= 1f) Finish();
		else OnUpdate(Ease(method, f), false);
	}

	protected void Finish()
	{
		mPlaying = false;
		OnUpdate(1f, true);
		enabled = false;
	}

	/// <summary>Applies the eased factor (0..1); the plain tweener changes nothing.</summary>
	protected virtual void OnUpdate(float factor, bool isFinished)
	{
	}

	static float Ease(Method m, float f)
	{
		switch (m)
		{
			case Method.EaseIn: return 1f - (float)Math.Cos(f * Math.PI * 0.5);
			case Method.EaseOut: return (float)Math.Sin(f * Math.PI * 0.5);
			case Method.EaseInOut: return (1f - (float)Math.Cos(f * Math.PI)) * 0.5f;
			case Method.BounceIn: return 1f - Bounce(1f - f);
			case Method.BounceOut: return Bounce(f);
			default: return f;
		}
	}

	static float Bounce(float f)
	{
		if (f < 1f / 2.75f) return 7.5625f * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>Moves go's localPosition from where it is to pos over duration (after delay), reusing its TweenPosition.</summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = go.GetComponent<TweenPosition>();
		if (comp == null) comp = go.AddComponent<TweenPosition>();
		comp.from = go.transform.localPosition;
		comp.to = pos;
		comp.duration = duration;
		comp.delay = 0f;
		comp.method = Method.Linear;
		comp.PlayForward();
		if (duration <= 0f) comp.Finish();
		return comp;
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = isFinished ? to : from * (1f - factor) + to * factor;
	}
}
