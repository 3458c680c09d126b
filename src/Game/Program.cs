// The start: loads MainMenu, plays the typed commands one a line, and prints the screen after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Five frames at 0.02 seconds each (0.1 / 0.02), run after each command so scripts and short
	/// coroutines can react before the screen is printed.
	/// </summary>
	static readonly int idleFrames = Frames(0.1f);

	public static void Main()
	{
		Start();
		Console.WriteLine(Screen());
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			Console.WriteLine(Run(line));
		}
	}

	public static void Start()
	{
		Scenes.Register();
		Engine.Load("MainMenu");
		Idle(idleFrames);
	}

	#region Commands
	// KEY [KEY …] (KeyCode names or AXIS=VALUE, down for one frame), click NAME, or wait SECONDS; then the screen.
	public static string Run(string command)
	{
		// Empty entries are dropped, so extra spaces are harmless and a blank line only reprints
		// the screen.
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return Screen();
		}
		if (words[0] == "click")
		{
			// The words are rejoined with single spaces, so 'click vs ai' matches the 'VS AI'
			// button, with case ignored.
			string name = string.Join(" ", words.Skip(1));
			// Takes the first active object of that name that has a Button, skipping same-named
			// objects without one, such as the 'Credits' text.
			Button button = Engine.Objects.Where(o => o.activeInHierarchy && o.name.Equals(name, StringComparison.OrdinalIgnoreCase))
				.Select(o => o.GetComponent<Button>()).FirstOrDefault(b => b != null);
			if (button == null)
			{
				return "no button " + name + "\n" + Screen();
			}
			button.onClick.Invoke();
			Idle(idleFrames);
			return Screen();
		}
		if (words[0] == "wait")
		{
			// Invariant culture makes '0.5' parse under any locale; 'wait 0.5' idles 25 frames.
			if (words.Length != 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
			{
				return "usage: wait SECONDS\n" + Screen();
			}
			Idle(Frames(seconds));
			return Screen();
		}

		// Every key and axis on one line goes into a single frame, so 'Horizontal=1 N' does both
		// at once; duplicate keys collapse, and a repeated axis keeps its last value.
		HashSet<KeyCode> keys = new HashSet<KeyCode>();
		Dictionary<string, float> axes = new Dictionary<string, float>();
		foreach (string word in words)
		{
			string[] axis = word.Split('=');
			if (axis.Length == 2 && float.TryParse(axis[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value))
			{
				axes[axis[0]] = value;
			}
			else if (Enum.TryParse(word, true, out KeyCode key) && Enum.IsDefined(key))
			{
				// Enum.TryParse also accepts numbers such as '99', so IsDefined keeps only named
				// key codes.
				keys.Add(key);
			}
			else
			{
				// One bad word aborts the whole line before any frame runs.
				return "unknown key " + word + "\n" + Screen();
			}
		}
		Engine.Frame(keys, axes);
		Idle(idleFrames);
		return Screen();
	}

	static int Frames(float seconds)
	{
		return (int)Math.Round(seconds / Engine.FrameTime);
	}

	static void Idle(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(new KeyCode[0], new Dictionary<string, float>());
		}
	}
	#endregion

	#region Screen
	public static string Screen()
	{
		StringBuilder screen = new StringBuilder("== " + Engine.SceneName + " ==\n");
		List<GameObject> shown = Engine.Objects.Where(o => o.activeInHierarchy).ToList();
		List<TileScript> tiles = shown.Select(o => o.GetComponent<TileScript>()).Where(t => t != null).ToList();
		if (tiles.Count > 0)
		{
			List<CharacterScript> characters = shown.Select(o => o.GetComponent<CharacterScript>()).Where(c => c != null).ToList();
			screen.Append("   0  1  2  3  4\n");
			for (int y = 0; y < MapScript.GetYTileCount(); y++)
			{
				screen.Append(y + " ");
				for (int x = 0; x < MapScript.GetXTileCount(); x++)
				{
					// Tiles sit at (x, -y), so y is negated; positions round to the nearest tile,
					// and when two characters share a tile the later one in object order is drawn.
					CharacterScript here = characters.LastOrDefault(c => Math.Round(c.transform.position.x) == x && Math.Round(-c.transform.position.y) == y);
					char mark = here == null ? '.' : Symbol(here);
					// Indexes tiles as x + y * columns, which holds only while every tile is
					// active and listed row by row, as BuildLevel makes them; with five columns,
					// tile (2,1) is entry 7.
					screen.Append(tiles[x + y * MapScript.GetXTileCount()].GetHighlightObject().activeSelf ? "[" + mark + "]" : " " + mark + " ");
				}
				screen.Append('\n');
			}
			screen.Append("legend: " + string.Join(", ", characters.Select(c => Symbol(c) + " " + c.gameObject.name).Distinct()) + ", [ ] targeted\n");
		}
		// Empty texts are left out; further lines are indented four spaces under the object's
		// name.
		foreach (Text text in shown.Select(o => o.GetComponent<Text>()).Where(t => t != null && t.text != ""))
		{
			screen.Append(text.gameObject.name + ": " + text.text.Replace("\r\n", "\n").Replace("\n", "\n    ") + "\n");
		}
		List<Button> buttons = shown.Select(o => o.GetComponent<Button>()).Where(b => b != null).ToList();
		screen.Append("buttons: " + string.Join(" | ", buttons.Select(b => b.gameObject.name + (b == Button.selected ? " (selected)" : ""))) + "\n");
		if (Engine.SoundsPlayed.Count > 0)
		{
			screen.Append("sounds: " + string.Join(", ", Engine.SoundsPlayed) + "\n");
			// Cleared once printed, so each screen lists only the sounds played since the previous
			// one.
			Engine.SoundsPlayed.Clear();
		}
		return screen.ToString();
	}

	// A character's mark on the map: the digit its name ends in, else its first letter.
	static char Symbol(CharacterScript character)
	{
		string name = character.gameObject.name;
		// 'Player 2' gives '2' and 'Enemy' gives 'E'.
		return char.IsDigit(name[name.Length - 1]) ? name[name.Length - 1] : name[0];
	}
	#endregion
}
