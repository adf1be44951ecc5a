// Stand-in for the LeanTween tweening plug-in, written for this game's scripts.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum LeanTweenType
{
	easeInOutCubic,
	easeOutSine,
	easeInBack,
	easeSpring
}

/// <summary>
/// One tween. Its first step comes on the frame after the one that created it; it then runs over
/// its time, sets the end value and calls onComplete. A ping-pong tween runs until cancelled.
/// </summary>
public class LTDescr
{
	public bool useEstimatedTime;

	internal GameObject target;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Vector3 to;
	internal int axis = -1;          // -1: the whole vector, else only x (0), y (1) or z (2)
	internal bool angles;            // Euler angles: take the shortest way round
	internal float time, delay, passed;
	internal float stamp;            // Time.realtimeSinceStartup on the frame it was made
	internal LeanTweenType? ease;
	internal bool pingPong, reversing, started, finished;
	internal Vector3 from, end;
	internal Action onComplete;

	public int id { get; internal set; }

	public LTDescr setEase(LeanTweenType easeType)
	{
		ease = easeType;
		return this;
	}

	public LTDescr setOnComplete(Action onComplete)
	{
		this.onComplete = onComplete;
		return this;
	}

	public LTDescr setUseEstimatedTime(bool useEstimatedTime)
	{
		this.useEstimatedTime = useEstimatedTime;
		return this;
	}

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}

	public LTDescr setDelay(float delay)
	{
		this.delay = delay;
		return this;
	}

	// Advances by dt; true when the tween has ended.
	internal bool Step(float dt)
	{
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
			if (get != null)
			{
				from = get();
				end = from;
				for (int i = 0; i < 3; i++)
				{
					if (axis >= 0 && axis != i)
						continue;
					float a = Part(from, i), b = Part(to, i);
					end = With(end, i, angles ? a + ((b - a) % 360f + 540f) % 360f - 180f : b);
				}
			}
		}
		passed += dt;
		if (pingPong && time > 0f)
		{
			while (passed >= time)
			{
				passed -= time;
				reversing = !reversing;
			}
			float r = passed / time;
			Apply(Ease(reversing ? 1f - r : r));
			return false;
		}
		if (time > 0f && passed < time)
		{
			Apply(Ease(passed / time));
			return false;
		}
		if (set != null)
			set(axis < 0 ? to : With(get(), axis, Part(to, axis)));
		return true;
	}

	void Apply(float t)
	{
		if (set == null)
			return;
		Vector3 v = from + (end - from) * t;
		set(axis < 0 ? v : With(get(), axis, Part(v, axis)));
	}

	float Ease(float t)
	{
		if (ease == null)
			return t;
		switch (ease.Value)
		{
			case LeanTweenType.easeInOutCubic:
				return t < 0.5f ? 4f * t * t * t : 1f - (float)Math.Pow(2f - 2f * t, 3) / 2f;
			case LeanTweenType.easeOutSine:
				return Mathf.Sin(t * (float)Math.PI / 2f);
			case LeanTweenType.easeInBack:
				return t * t * (2.70158f * t - 1.70158f);
			case LeanTweenType.easeSpring:
				return (Mathf.Sin(t * (float)Math.PI * (0.2f + 2.5f * t * t * t)) * (float)Math.Pow(1f - t, 2.2f) + t) * (1f + 1.2f * (1f - t));
		}
		return t;
	}

	static float Part(Vector3 v, int axis)
	{
		return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
	}

	static Vector3 With(Vector3 v, int axis, float value)
	{
		if (axis == 0) v.x = value;
		else if (axis == 1) v.y = value;
		else v.z = value;
		return v;
	}
}

/// <summary>
/// Tweens run on a hidden runner object kept across scene loads, whether or not the tweened object
/// is active. Estimated time ignores Time.timeScale.
/// </summary>
public static class LeanTween
{
	static Runner runner;
	static readonly List<LTDescr> tweens = new List<LTDescr>();
	static int lastId;

	public static LTDescr scale(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add(go, () => t.localScale, v => t.localScale = v, to, -1, time);
	}

	public static LTDescr scaleX(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add(go, () => t.localScale, v => t.localScale = v, new Vector3(to, 0f, 0f), 0, time);
	}

	public static LTDescr scaleY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add(go, () => t.localScale, v => t.localScale = v, new Vector3(0f, to, 0f), 1, time);
	}

	public static LTDescr move(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add(go, () => t.position, v => t.position = v, to, -1, time);
	}

	public static LTDescr moveLocal(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		return Add(go, () => t.localPosition, v => t.localPosition = v, to, -1, time);
	}

	public static LTDescr moveLocalY(GameObject go, float to, float time)
	{
		Transform t = go.transform;
		return Add(go, () => t.localPosition, v => t.localPosition = v, new Vector3(0f, to, 0f), 1, time);
	}

	public static LTDescr rotate(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		LTDescr d = Add(go, () => t.eulerAngles, v => t.eulerAngles = v, to, -1, time);
		d.angles = true;
		return d;
	}

	public static LTDescr rotateLocal(GameObject go, Vector3 to, float time)
	{
		Transform t = go.transform;
		LTDescr d = Add(go, () => t.localEulerAngles, v => t.localEulerAngles = v, to, -1, time);
		d.angles = true;
		return d;
	}

	/// <summary>
	/// Calls callback after delayTime seconds.
	/// </summary>
	public static LTDescr delayedCall(float delayTime, Action callback)
	{
		return Add(null, null, null, Vector3.zero, -1, delayTime).setOnComplete(callback);
	}

	/// <summary>
	/// Stops every tween of go; their onComplete is not called.
	/// </summary>
	public static void cancel(GameObject go)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (ReferenceEquals(d.target, go))
				Stop(d);
		}
	}

	/// <summary>
	/// Stops the tween with that id; its onComplete is not called.
	/// </summary>
	public static void cancel(int uniqueId)
	{
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.id == uniqueId)
				Stop(d);
		}
	}

	static LTDescr Add(GameObject go, Func<Vector3> get, Action<Vector3> set, Vector3 to, int axis, float time)
	{
		if (runner == null)
		{
			// None yet, or the host destroyed it (with every object the old tweens were on).
			tweens.Clear();
			GameObject holder = new GameObject("LeanTween");
			holder.hideFlags = HideFlags.HideAndDontSave;
			UnityEngine.Object.DontDestroyOnLoad(holder);
			runner = holder.AddComponent<Runner>();
		}
		LTDescr d = new LTDescr();
		d.id = ++lastId;
		d.target = go;
		d.get = get;
		d.set = set;
		d.to = to;
		d.axis = axis;
		d.time = time;
		d.stamp = Time.realtimeSinceStartup;
		tweens.Add(d);
		return d;
	}

	static void Stop(LTDescr d)
	{
		d.finished = true;
		tweens.Remove(d);
	}

	static void Tick()
	{
		float now = Time.realtimeSinceStartup;
		foreach (LTDescr d in tweens.ToArray())
		{
			if (d.finished || d.stamp == now)
				continue;
			if (!ReferenceEquals(d.target, null) && d.target == null)
			{
				Stop(d);
				continue;
			}
			if (d.Step(d.useEstimatedTime ? Time.unscaledDeltaTime : Time.deltaTime))
			{
				Stop(d);
				if (d.onComplete != null)
					d.onComplete();
			}
		}
	}

	sealed class Runner : MonoBehaviour
	{
		void Update()
		{
			Tick();
		}
	}
}
