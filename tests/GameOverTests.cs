/*
 * Ends a match in each way the tests cover, checks the level's game-over text, then checks the
 * message on the screen that follows. Program.Start between cases sends the program back to
 * MainMenu, so each case starts fresh.
 */
using UnityEngine;
using System.Linq;
using Xunit;

public class GameOverTests : GameTest
{
	// The level shows its game-over text, then GameOverScreen loads 2.5 s later with the message.
	static void AssertEnds(string levelScreen, string message)
	{
		Assert.Contains("Game Over: GAME OVER\n", levelScreen);
		Assert.Contains("Message: " + message, Play("wait 2.5"));
	}

	[Fact]
	public void ADeathEndsTheMatchForWhoDied()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(0, 3));
		Character(0).TakeDamage(10);
		AssertEnds(Play("wait 0.1"), "YOU DIED");

		Program.Start();
		StartLevel("VS AI", new Vector2(1, 0), new Vector2(2, 0), new Vector2(0, 3));
		Character(1).TakeDamage(7);
		AssertEnds(Play("n", "d", "n"), "YOU KILLED AN ENEMY");

		Program.Start();
		StartLevel("2 Players", new Vector2(0, 0), new Vector2(3, 1), new Vector2(2, 1));
		Character(2).TakeDamage(6);
		Play("n", "n", "n", "n", "n");
		AssertEnds(Play("n", "a", "n"), "YOUR BABY MINION DIED");
	}

	[Fact]
	public void AnInfectionPutsAMinionInTheEnemysPlaceAndEndsTheMatch()
	{
		StartLevel("VS AI", new Vector2(1, 0), new Vector2(2, 0), new Vector2(0, 3));
		Character(1).TakeDamage(8);
		string screen = Play("n", "n", "n", "n", "n");
		// Row 0 shows the minion letter M on the enemy's former square (2,0), next to the player.
		Assert.Contains("0  .  P  M  .  . \n", screen);
		Play("wait 1");
		// A second later two Minion objects exist: the original minion and the one in the enemy's
		// place.
		Assert.Equal(2, Engine.Objects.Count(o => o.name == "Minion"));
		// The screen saved before the wait is passed, because the game-over text is checked on the
		// level screen.
		AssertEnds(screen, "YOU INFECTED AN ENEMY");
	}
}
