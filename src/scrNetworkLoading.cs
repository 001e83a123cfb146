/*
 * Holds a static Instance reference and an array of online player objects.
 */
using UnityEngine;

public class scrNetworkLoading : MonoBehaviour
{
    public static scrNetworkLoading Instance;
    public GameObject[] OnlinePlayers;
}
