using UnityEngine;

/// <summary>
/// Simple component for adding text notes to objects in the inspector view.
/// </summary>

public class Note : MonoBehaviour
{
    /// <summary>
    /// Free text for the inspector. This component has no behaviour of its own.
    /// </summary>
    public string Value;
}
