using UnityEngine;

/// <summary>
/// The player's saved progress. The campaign keeps it in PlayerPrefs as "Level N Num Stars", so
/// Data is null until the first level has an entry.
/// </summary>
public class GameState {
	public static GameState Data {
		get { return PlayerPrefs.HasKey("Level 1 Num Stars") ? new GameState() : null; }
	}

	public PlayerData MyData = new PlayerData();

	public class PlayerData {
		/// <summary>
		/// Negative when the level has no score.
		/// </summary>
		public int GetLevelScore (int Level) {
			return PlayerPrefs.GetInt("Level " + Level + " Num Stars", -1);
		}
	}
}
