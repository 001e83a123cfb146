// Plays the host's part: builds the main-menu scene in code as the scene file would, lets it
// wake, runs frames while the mouse moves and is pressed, then quits.
using System;
using UnityEngine;

class Program {
	static GameObject MakeObject (string name, bool active) {
		GameObject go = new GameObject(name);
		go.SetActive(active);
		return go;
	}

	static void Main () {
		// Left inactive until every screen is assigned, so the manager wakes with its fields
		// already set, as it would from a scene.
		GameObject menu = MakeObject("MenuMGR", false);
		cMenuMGR mgr = menu.AddComponent<cMenuMGR>();
		mgr.scr_Campaign = MakeObject("Campaign", false);
		// The campaign screen's sliding panel is the child with this name.
		new GameObject("SlidingPanel").transform.parent = mgr.scr_Campaign.transform;
		mgr.scr_CampaignBattleSelection = MakeObject("CampaignBattleSelection", false);
		mgr.scr_Multiplayer = MakeObject("Multiplayer", false);
		mgr.scr_Presentation = MakeObject("Presentation", false);
		mgr.scr_Social = MakeObject("Social", false);
		mgr.scr_MainMenu = MakeObject("MainMenu", true);
		menu.SetActive(true);

		GameObject sprite = MakeObject("TrailSprite", false);
		sprite.AddComponent<UISprite>();
		GameObject cursor = MakeObject("Cursor", false);
		cursor.transform.parent = new GameObject("UI Root").transform;
		cursor.AddComponent<CustomCursor>().SpritePrefab = sprite.transform;
		AudioSource brush = cursor.AddComponent<AudioSource>();
		cursor.SetActive(true);

		new GameObject("UsageTracker").AddComponent<UsageTracker>();

		bool played = false;
		for (int frame = 0; frame < 120; frame++) {
			Input.mousePosition = new Vector3(300 + frame * 4, 200 + frame * 2, 0);
			// The button is held from frame 60 on, so the brush sound can only start in the second
			// half.
			Input.SetMouseButton(0, frame >= 60);
			Engine.Frame(1 / 60f);
			played |= brush.isPlaying;
		}
		Console.WriteLine("Cursor head at " + cursor.transform.localPosition + "; brush sound " + (played ? "played" : "did not play"));
		Engine.Quit();
	}
}
