using UnityEngine;

/// <summary>
/// The campaign map screen.
/// </summary>
public class scrMap : MonoBehaviour {
}
