// Stand-in for the NGUI UI library: a small working replacement for the widgets, tweens, event
// delegates and spring panel that the scripts call. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
	public int width = 100, height = 100, depth;

	public float alpha { get { return color.a; } set { color.a = value; } }

	public void MakePixelPerfect () {
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
	}
}

public class UISprite : UIWidget {
	float mFillAmount = 1;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UILabel : UIWidget { }

public class UIToggle : MonoBehaviour { }

// Plays from factor 0 to 1 over duration seconds of real time, then disables itself.
public abstract class UITweener : MonoBehaviour {
	public float duration = 1f;
	float mFactor;

	static public T Begin<T> (GameObject go, float duration) where T : UITweener, new() {
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.duration = duration;
		comp.mFactor = 0;
		comp.enabled = true;
		return comp;
	}

	void Update () {
		mFactor = duration > 0 ? Mathf.Clamp01(mFactor + RealTime.deltaTime / duration) : 1;
		Sample(mFactor, mFactor >= 1);
		if (mFactor >= 1) enabled = false;
	}

	public void ResetToBeginning () {
		mFactor = 0;
		Sample(0, false);
	}

	public void Sample (float factor, bool isFinished) { OnUpdate(factor, isFinished); }

	abstract protected void OnUpdate (float factor, bool isFinished);
}

public class EventDelegate {
	public delegate void Callback();

	Callback mCallback;

	public EventDelegate (Callback call) { mCallback = call; }

	static public void Execute (List<EventDelegate> list) {
		foreach (EventDelegate del in list) del.mCallback();
	}
}

public static class RealTime {
	// The last frame's seconds, whatever Time.timeScale is.
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}

// Moves its object toward target each frame, faster with a larger strength, and stops there.
public class SpringPanel : MonoBehaviour {
	public Vector3 target;
	public float strength = 10f;

	static public SpringPanel Begin (GameObject go, Vector3 pos, float strength) {
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update () {
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * RealTime.deltaTime);
		if (Vector3.Distance(transform.localPosition, target) < 0.01f) {
			transform.localPosition = target;
			enabled = false;
		}
	}
}
