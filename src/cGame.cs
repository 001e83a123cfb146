using UnityEngine;

/// <summary>
/// The running game's script. The menu and the cursor ask it whether a round is being played.
/// </summary>
public class cGame : MonoBehaviour {
	public static cGame Game;
	public static cGameType GameType = new cGameType();

	void Awake () {
		Game = this;
	}

	/// <summary>
	/// The game pauses by stopping time, which is why DelayedAction can ignore the time scale.
	/// </summary>
	public static bool IsPaused () {
		return Time.timeScale == 0;
	}
}

public class cGameType {
	public bool IsPlaying;
}
