using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Settings carried from the menu into a session: the screen the menu opens on, the session type,
/// and the modality, level and players read from a descriptor.
/// </summary>
public class cSettings {
	public static eMenuScenes ScreenToOpenAfterLoad = eMenuScenes.Default;
	public static eSessionType SessionType;
	public static eGameModality Modality;
	public static string Level;
	public static List<cPlayerDescriptor> Players = new List<cPlayerDescriptor>();

	/// <summary>
	/// Reads a descriptor such as "Modality=X,Level=Y,Player=(Radius=..., Name='...'),Player=(...)".
	/// </summary>
	public static void DeSerialize (string Desc) {
		Modality = (eGameModality)System.Enum.Parse(typeof(eGameModality), Tools.ParseToken(Desc, "Modality", ","));
		Level = Tools.ParseToken(Desc, "Level", ",");
		ReadPlayers(Desc);
	}

	/// <summary>
	/// Reads the players of the descriptor saved under "MultiplayerData". Without one, the list
	/// stays as it is.
	/// </summary>
	public static void LoadPlayerDescriptors () {
		string Desc = PlayerPrefs.GetString("MultiplayerData", "");
		if (Desc != "")
			ReadPlayers(Desc);
	}

	private static void ReadPlayers (string Desc) {
		Players.Clear();
		for (int i = Desc.IndexOf("Player="); i >= 0; i = Desc.IndexOf("Player=", i + 1)) {
			string P = Tools.ReadSection(Desc, i);
			cPlayerDescriptor Player = new cPlayerDescriptor();
			Tools.ParseKey_String(P, "Radius", ref Player.Radius);
			Tools.ParseKey_String(P, "Speed", ref Player.Speed);
			Tools.ParseKey_Int(P, "Color", ref Player.Color);
			Tools.ParseKey_String(P, "AI", ref Player.AI);
			Tools.ParseKey_Int(P, "Mesh", ref Player.Mesh);
			Tools.ParseKey_String(P, "Name", ref Player.Name, 0, "=,()'");
			Players.Add(Player);
		}
	}
}

public class cPlayerDescriptor {
	public string Radius, Speed, AI, Name;
	public int Color, Mesh;
}
