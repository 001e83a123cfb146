/// <summary>
/// Screen the menu opens on start; Challenges opens Social, Default MainMenu.
/// </summary>
public enum eMenuScenes {
	Default, MainMenu, Campaign_Map, Campaign_Versus, Multiplayer, Presentation, Challenges
}

public enum eSessionType {
	CAMPAIGN, BATTLE
}

public enum eGameModality {
	MORE_COVER_IN_TIME
}

public enum eSceneName {
}
