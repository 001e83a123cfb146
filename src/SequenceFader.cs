/*
 * Cycles through the children, cross-fading their UIWidgets: every ChildTransitionTime real
 * seconds the next child, wrapping after the last, fades in over TransitionTime while the previous
 * one fades out, all scaled by MaxAlpha.
 */
using UnityEngine;

public class SequenceFader : MonoBehaviour {
	public float TransitionTime = .3f;
	public float ChildTransitionTime = 1f;
	public float MaxAlpha = 1;

	private UIWidget[] currentWidgets;
	private UIWidget[] nextWidgets;
	private int CurrentEnabledChild = 0;
	private float transitionStartTime;

	void OnEnable() {
		if (transform.childCount <= 0)
			return;
		
		CurrentEnabledChild = -1;
		nextWidgets = null;
		
		for (int i = 0, imax = transform.childCount; i < imax; ++i) {
			UIWidget[] Wid= transform.GetChild(i).GetComponentsInChildren<UIWidget>();
			for (int l = 0, lmax = Wid.Length; l < lmax; ++l)
				Wid[l].alpha = i == 0 ? MaxAlpha : 0;
		}
		
		// This picks child 0 and sets its alpha to 0 at t = 0, so it fades in; with a single child
		// the call returns and child 0 keeps MaxAlpha.
		EnableNextChild ();
	}
	
	private void EnableNextChild(){
		int ChildCount = transform.childCount;
		if (ChildCount <= 1)
			return;
		
		CurrentEnabledChild = (CurrentEnabledChild + 1) % ChildCount;
		
		currentWidgets = nextWidgets;		
		nextWidgets = transform.GetChild (CurrentEnabledChild).GetComponentsInChildren<UIWidget > ();
		
		transitionStartTime = Time.realtimeSinceStartup;
		UpdateAlphas();
	}
	
	private void UpdateAlphas() {
		float t = Mathf.Clamp01((Time.realtimeSinceStartup - transitionStartTime) / TransitionTime);

		if (currentWidgets != null) {
			for (int i = 0, imax = currentWidgets.Length; i < imax; ++i)
				currentWidgets[i].alpha = (1 - t) * MaxAlpha;
		}
		if (nextWidgets != null) {
			for (int i = 0, imax = nextWidgets.Length; i < imax; ++i)
				nextWidgets[i].alpha = t * MaxAlpha;
		}
	}
	
	void Update() {
		float delta = Time.realtimeSinceStartup - transitionStartTime;
		if(delta >= ChildTransitionTime){
			EnableNextChild();
		} else if(delta - RealTime.deltaTime <= TransitionTime) {
			UpdateAlphas();
		}
	}
}
