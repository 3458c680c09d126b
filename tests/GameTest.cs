using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh on MainMenu and plays typed commands, as a user does.
public abstract class GameTest
{
	protected GameTest()
	{
		Program.Start();
	}

	protected static string Play(params string[] commands)
	{
		// Null when no commands are given; otherwise the screen after the last one.
		string screen = null;
		foreach (string command in commands)
		{
			screen = Program.Run(command);
		}
		return screen;
	}

	protected static CharacterScript Character(int index)
	{
		return MapScript.GetCharacters()[index];
	}

	// Loads a level with seeded setup, then puts each character on its square and begins the first one's turn.
	protected static void StartLevel(string button, params Vector2[] squares)
	{
		// Seeded before the clicks, because loading the level draws from Random.
		Random.InitState(1);
		Play("click Play", "click " + button);
		for (int i = 0; i < squares.Length; i++)
		{
			Character(i).SetCurrentLocation(squares[i]);
			Character(i).StartGame();
			// Grid rows run downward, so row y sits at world y of -y.
			Character(i).transform.position = new Vector3(squares[i].x, -squares[i].y, 0);
		}
		Character(0).StartTurn();
		Play("wait 0.1");
	}
}
