using UnityEngine;

/// <summary>
/// Sits on a screen: Execute hides this screen and shows Target.
/// </summary>
public class ScreenTransition : MonoBehaviour {
	public GameObject Target;

	public void Execute () {
		gameObject.SetActive(false);
		Target.SetActive(true);
	}
}
