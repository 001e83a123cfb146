/*
 * Each time the object is enabled, rewinds its UITweeners and enables them so they play again;
 * IncludeChildrens also takes those on children, including inactive ones.
 */
using UnityEngine;

public class ResetTweenOnEnable : MonoBehaviour {
	public bool IncludeChildrens;
	
	public void OnEnable () {
		if (!IncludeChildrens) {
			UITweener[] tweeners = GetComponents<UITweener> ();
			foreach (UITweener Tween in tweeners) {
				Tween.ResetToBeginning();
				Tween.enabled = true;
			}
		} else {
			UITweener[] tweeners = GetComponentsInChildren<UITweener> (true);
			foreach (UITweener Tween in tweeners) {
				Tween.ResetToBeginning();
				Tween.enabled = true;
			}
		}
	}
}
