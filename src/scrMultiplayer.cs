/*
 * Holds lobby option toggles, matchmaking flags and the custom game code label.
 */
using UnityEngine;

public class scrMultiplayer : MonoBehaviour
{

    public UIToggle[] LobbyOptions;
    public byte MatchMakingFlags;
    public UILabel CustomGameCode;

    bool UseMatchMaking;
}
