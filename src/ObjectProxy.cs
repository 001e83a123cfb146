using UnityEngine;

// This component mirrors the enabling and disabling of this object onto the Proxy object

public class ObjectProxy : MonoBehaviour {
	public GameObject Proxy;
	public bool Proxy_Enabling = true;
	public bool Proxy_Disabling = true;

	/// <summary>
	/// Each direction can be switched off separately, and a null Proxy is ignored.
	/// </summary>
	void OnEnable () {
		if(Proxy_Enabling && Proxy)
			Proxy.SetActive(true);
	}

	void OnDisable () {
		if(Proxy_Disabling && Proxy)
			Proxy.SetActive (false);
	}
}
