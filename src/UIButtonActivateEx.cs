using UnityEngine;

/// <summary>
/// Sits on a button and sets its target active (state), as NGUI's UIButtonActivate does on click.
/// </summary>
public class UIButtonActivateEx : MonoBehaviour {
	public GameObject target;
	public bool state = true;

	public void Execute () {
		target.SetActive(state);
	}
}
