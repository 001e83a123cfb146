using UnityEngine;

public class NetworkManager : MonoBehaviour {
	public static NetworkManager Instance;

	void Awake () {
		Instance = this;
	}

	/// <summary>
	/// Ends the session: the manager's object goes with it.
	/// </summary>
	public static void Disconnect () {
		Destroy(Instance.gameObject);
		Instance = null;
	}
}
