// The scenes, built in code as Unity's scene files would hold them, and registered under the names the scripts load.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	#region Register
	public static void Register()
	{
		// Only builders are stored; Engine.Load calls the named one, so each load builds a fresh
		// set of objects. The two level lambdas differ only in twoPlayers.
		Engine.Scenes["MainMenu"] = BuildMainMenu;
		Engine.Scenes["LevelAI"] = () => BuildLevel(false);
		Engine.Scenes["Level2P"] = () => BuildLevel(true);
		Engine.Scenes["GameOverScreen"] = BuildGameOverScreen;

		// Made before any load, while Engine.Loading is false, so the prefab never joins
		// Engine.Objects or a scene; none of the fields MakeCharacter sets are filled on it.
		GameObject minion = new GameObject("Minion");
		minion.AddComponent<MinionControllerScript>();
		Engine.Prefabs["Prefabs/Minion"] = minion;
	}
	#endregion

	#region Scenes
	static void BuildMainMenu()
	{
		MainMenuScript menu = Make("Main Menu").AddComponent<MainMenuScript>();
		// Holders are root objects with buttons and texts parented to them, so deactivating a
		// holder hides its children through activeInHierarchy.
		GameObject main = Make("Main Holder"), play = Make("Play Holder");
		GameObject credits = Make("Credits Holder"), instructions = Make("Instructions Holder");
		Set(menu, "mainMenuHolder", main);
		Set(menu, "playFirstHolder", play);
		Set(menu, "creditsHolder", credits);
		Set(menu, "instructionsHolder", instructions);

		MakeButton("Play", main).onClick.AddListener(menu.SetStateToPlay);
		MakeButton("Credits", main).onClick.AddListener(menu.SetStateToCredits);
		MakeButton("Instructions", main).onClick.AddListener(menu.SetStateToInstructions);
		MakeButton("VS AI", play).onClick.AddListener(menu.LoadVsAiLevel);
		MakeButton("2 Players", play).onClick.AddListener(menu.Load2PlayerLevel);
		// There are three 'Back' buttons, and a click by name takes the first active one, so the
		// result depends on which holders are active.
		MakeButton("Back", play).onClick.AddListener(menu.SetStateToMainMenu);
		MakeText("Credits", "A small turn-based tactics game", credits);
		MakeButton("Back", credits).onClick.AddListener(menu.SetStateToMainMenu);
		MakeText("Instructions", "WASD move, N next, B back", instructions);
		MakeButton("Back", instructions).onClick.AddListener(menu.SetStateToMainMenu);
	}

	static void BuildLevel(bool twoPlayers)
	{
		SoundPlayerScript sounds = Make("Sound Player").AddComponent<SoundPlayerScript>();
		// Each cue string must match a field name of SoundPlayerScript exactly; each AudioSource
		// sits on its own root object named after the cue.
		foreach (string cue in new[] { "confirm", "back", "fail", "attack", "damaged", "valChange", "move" })
		{
			Set(sounds, cue, Make(cue).AddComponent<AudioSource>());
		}

		MapScript map = Make("Map").AddComponent<MapScript>();
		for (int y = 0; y < MapScript.GetYTileCount(); y++)
		{
			for (int x = 0; x < MapScript.GetXTileCount(); x++)
			{
				TileScript tile = Make("Tile " + x + "," + y).AddComponent<TileScript>();
				// Rows run downward as y grows, and tiles are made row by row, the order
				// Program.Screen indexes by.
				tile.transform.position = new Vector3(x, -y, 0);
				Set(tile, "highlightObject", Make("Highlight"));
				// Columns 0 and 1 are friendly, 2 is neutral, and 3 and up are enemy, for both
				// territory and affiliation.
				Set(tile, "currentTerritory", x < 2 ? TileScript.Territory.Friendly : x > 2 ? TileScript.Territory.Enemy : TileScript.Territory.Neutral);
				Set(tile, "currentAffiliation", x < 2 ? CharacterScript.Affiliation.Friendly : x > 2 ? CharacterScript.Affiliation.Enemy : CharacterScript.Affiliation.Neutral);
				map.GetMapTiles().Add(tile);
			}
		}

		List<CharacterScript> characters = map.GetCharactersOnMap();
		// No position is set here, so every character starts at the origin, tile (0,0), unless its
		// scripts move it.
		characters.Add(MakeCharacter<PlayerControllerScript>("Player", "Player", CharacterScript.Affiliation.Friendly, Vector2.right));
		if (twoPlayers)
		{
			// In two-player mode the opponent is a second PlayerControllerScript tagged Enemy, so
			// it also gets a ControllerProfileScript.
			characters.Add(MakeCharacter<PlayerControllerScript>("Player 2", "Enemy", CharacterScript.Affiliation.Enemy, Vector2.left));
		}
		else
		{
			characters.Add(MakeCharacter<EnemyControllerScript>("Enemy", "Enemy", CharacterScript.Affiliation.Enemy, Vector2.left));
		}
		characters.Add(MakeCharacter<MinionControllerScript>("Minion", "Minion", CharacterScript.Affiliation.Friendly, Vector2.right));

		CharacterManagerScript manager = Make("Character Manager").AddComponent<CharacterManagerScript>();
		Set(manager, "mapScript", map);
		foreach (string action in new[] { "Move", "Attack", "Defend", "Dodge", "Infect" })
		{
			// Field names come from the label, so 'Move' sets moveButton; these buttons get no
			// listeners here.
			Set(manager, action.ToLower() + "Button", MakeButton(action));
		}
		Set(manager, "gameOverText", MakeText("Game Over", "GAME OVER"));
		// Info starts empty, so Program.Screen shows nothing for it until a script sets its text.
		Set(manager, "infoText", MakeText("Info", ""));
	}

	static void BuildGameOverScreen()
	{
		GameOverScreen screen = Make("Game Over Screen").AddComponent<GameOverScreen>();
		Set(screen, "gameOverText", MakeText("Message", ""));
		MakeButton("Main Menu").onClick.AddListener(screen.LoadMainMenu);
	}
	#endregion

	#region Parts
	static T MakeCharacter<T>(string name, string tag, CharacterScript.Affiliation side, Vector2 facing) where T : CharacterScript, new()
	{
		GameObject body = Make(name);
		body.tag = tag;
		T character = body.AddComponent<T>();
		if (character is PlayerControllerScript)
		{
			// Only player-controlled characters get a profile, placed on their own body.
			Set(character, "playerControllerProfileScript", body.AddComponent<ControllerProfileScript>());
		}
		Set(character, "characterName", name);
		Set(character, "currentAffiliation", side);
		Set(character, "directionFacing", facing);
		// The targeter and the HP text are separate root objects, not children of the body.
		Set(character, "targeter", Make(name + " Targeter"));
		Set(character, "healthText", MakeText(name + " HP", ""));
		return character;
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		made.transform.parent = parent?.transform;
		return made;
	}

	static Button MakeButton(string name, GameObject parent = null)
	{
		return Make(name, parent).AddComponent<Button>();
	}

	static Text MakeText(string name, string text, GameObject parent = null)
	{
		Text made = Make(name, parent).AddComponent<Text>();
		made.text = text;
		return made;
	}

	// Sets a serialized field, as Unity's scene loader does.
	static void Set(object target, string field, object value)
	{
		// GetField without DeclaredOnly misses private fields declared in a base class, and an
		// unknown name yields null, so SetValue then throws; field names must match the scripts
		// exactly.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
	#endregion
}
