// Stand-in for the LeanTween tweening library (not its code): scaleX/scaleY tweens of localScale,
// run by the frame loop, with ping-pong loops.
using UnityEngine;

public static class LeanTween
{
	public static LTDescr scaleX(GameObject gameObject, float to, float time) { return Tween(gameObject, 0, to, time); }

	public static LTDescr scaleY(GameObject gameObject, float to, float time) { return Tween(gameObject, 1, to, time); }

	static LTDescr Tween(GameObject gameObject, int axis, float to, float time)
	{
		// Here each tween is an LTDescr component on the object; in LeanTween, LTDescr is a plain
		// class updated by LeanTween itself.
		LTDescr tween = gameObject.AddComponent<LTDescr>();
		tween.axis = axis;
		tween.from = axis == 0 ? gameObject.transform.localScale.x : gameObject.transform.localScale.y;
		tween.to = to;
		tween.time = time;
		return tween;
	}
}

public class LTDescr : MonoBehaviour
{
	internal int axis;
	internal float from, to, time, passed;
	internal bool pingPong;

	public LTDescr setLoopPingPong()
	{
		pingPong = true;
		return this;
	}

	void Update()
	{
		passed += Time.deltaTime;
		float t = time > 0 ? passed / time : 1f;
		if (pingPong)
		{
			t %= 2f;
			if (t > 1f) t = 2f - t;
		}
		else if (t >= 1f)
		{
			t = 1f;
			enabled = false;
		}
		Vector3 s = transform.localScale;
		float v = from + (to - from) * t;
		if (axis == 0) s.x = v; else s.y = v;
		transform.localScale = s;
	}
}
