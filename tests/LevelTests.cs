/*
 * Checks the level's rules through typed commands: how the HUD and buttons follow the selected
 * action and the turn, what each action does to a character, how pad buttons and the stick act,
 * and where sounds play. Most tests fix the squares with StartLevel, so results do not depend on
 * random placement.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void VsAiLoadsTheLevelOnThePlayersMove()
	{
		string screen = Play("click Play", "click VS AI");
		Assert.StartsWith("== LevelAI ==", screen);
		Assert.Contains("legend: P Player, E Enemy, M Minion,", screen);
		Assert.Contains("Info: Player ap left: 3\n    Defend Points: 0\n    Dodge Chance: 0%\n", screen);
		Assert.Contains("buttons: Move (selected) | Attack | Defend | Dodge | Infect\n", screen);
	}

	[Fact]
	public void TwoPlayersTakeTurnsOnTheSameKeys()
	{
		StartLevel("2 Players", new Vector2(0, 1), new Vector2(3, 1), new Vector2(0, 3));
		Assert.Contains("Info: Player 2 ap left: 3", Play("n", "n", "n", "n", "n"));
		Play("a", "a", "n");
		Assert.Equal(new Vector2(2, 1), Character(1).GetCurrentLocation());
		Play("d", "a", "a", "n");
		Assert.Equal(7, Character(0).GetCurrentHealth());
	}

	[Fact]
	public void CharactersStartOnFreeSquaresOfTheirSide()
	{
		// Twenty seeds sample the random placement, and each seed is set before the program
		// restarts.
		for (int seed = 0; seed < 20; seed++)
		{
			Random.InitState(seed);
			Program.Start();
			Play("click Play", "click VS AI");
			Vector2[] squares = MapScript.GetCharacters().Select(c => c.GetCurrentLocation()).ToArray();
			Assert.Equal(3, squares.Distinct().Count());
			// Player and minion must have x and y at most 2, and the enemy at least 2, on three
			// distinct squares.
			Assert.All(new[] { squares[0], squares[2] }, s => Assert.True(s.x <= 2 && s.y <= 2));
			Assert.True(squares[1].x >= 2 && squares[1].y >= 2);
		}
	}

	[Fact]
	public void HudFollowsTheActionAndTheTurn()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(0, 3));
		string screen = Play("d");
		// Brackets mark the player's square and the target square (1,0) that "d" chose.
		Assert.Contains("0 [P][.] .  .  . \n", screen);
		Assert.Contains("Player HP: HP 10\n", screen);
		screen = Play("n");
		// Confirming costs 1 of the 3 AP and moves the selection on to Attack.
		Assert.Contains("Info: Player ap left: 2", screen);
		Assert.Contains("buttons: Move | Attack (selected) |", screen);
		Assert.Contains("Info: Enemy ap left:", Play("n", "n", "n", "n"));
	}

	[Fact]
	public void MoveFollowsTheKeysWithinApAndBackCancels()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(0, 3));
		Play("d");
		Assert.Equal(new Vector2(1, 0), Character(0).GetTargetLocation());
		Assert.Equal(2, Character(0).GetCurrentActionPoints());
		Play("b");
		Assert.Equal(new Vector2(0, 0), Character(0).GetTargetLocation());
		Assert.Equal(3, Character(0).GetCurrentActionPoints());
		// The third "d" is expected to be refused, so the player ends two squares over with 1 AP.
		Play("d", "d", "d", "n");
		Assert.Equal(new Vector2(2, 0), Character(0).GetCurrentLocation());
		Assert.Equal(1, Character(0).GetCurrentActionPoints());
	}

	[Fact]
	public void MoveThroughAnotherCharacterIsRefused()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(1, 0));
		// The minion at (1,0) is in the path, so the move is refused and Move stays selected.
		Play("d", "d", "n");
		Assert.Equal(new Vector2(0, 0), Character(0).GetCurrentLocation());
		Assert.Equal(CharacterScript.Action.Move, Character(0).GetCurrentAction());
	}

	[Fact]
	public void AttackHitsOpponentsOnTheLineForDamageLessRange()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(2, 0), new Vector2(1, 0));
		Play("n", "d", "d", "n");
		// Only the enemy loses health, falling to 7; the minion on the same line keeps 10.
		Assert.Equal(7, Character(1).GetCurrentHealth());
		Assert.Equal(10, Character(2).GetCurrentHealth());
	}

	[Fact]
	public void DefendPointsTakeOffTheEnemysHit()
	{
		StartLevel("VS AI", new Vector2(1, 0), new Vector2(3, 0), new Vector2(0, 3));
		Play("n", "n", "d", "w", "a", "n");
		Assert.Equal(1, Character(0).GetDefendPoints());
		Play("n", "n", "wait 5");
		// Two more "n" presses end the turn, and the enemy's hit, reduced by the defend point,
		// leaves the player at 6.
		Assert.Equal(6, Character(0).GetCurrentHealth());
	}

	[Fact]
	public void DodgeChanceGrowsWithItsPoints()
	{
		StartLevel("VS AI", new Vector2(1, 0), new Vector2(3, 0), new Vector2(0, 3));
		Play("n", "n", "n");
		Assert.Contains("Dodge Chance: 25%", Play("d"));
		Assert.Contains("Dodge Chance: 33%", Play("w"));
		Assert.Contains("Dodge Chance: 50%", Play("d"));
		// Back clears the dodge points and gives back all 3 AP.
		Assert.Contains("Dodge Chance: 0%", Play("b"));
		Assert.Equal(3, Character(0).GetCurrentActionPoints());
	}

	[Fact]
	public void InfectTakesAnOpponentAtAQuarterHealthOrLess()
	{
		// The two damages differ by one point, and only the larger is expected to allow infection.
		foreach ((int damage, bool infected) in new[] { (7, false), (8, true) })
		{
			Program.Start();
			StartLevel("VS AI", new Vector2(1, 0), new Vector2(2, 0), new Vector2(0, 3));
			Character(1).TakeDamage(damage);
			Play("n", "n", "n", "n", "n");
			Assert.Equal(infected, Character(1).GetIsInfected());
		}
	}

	[Fact]
	public void PadButtonsConfirmAndCancel()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(0, 3));
		// Pad button 1 cancels like "b"; button 0 confirms like "n".
		Play("d", "Joystick1Button1");
		Assert.Equal(new Vector2(0, 0), Character(0).GetTargetLocation());
		Play("s", "Joystick1Button0");
		Assert.Equal(new Vector2(0, 1), Character(0).GetCurrentLocation());
	}

	[Fact]
	public void TheStickMovesTheTargeter()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(0, 3));
		Play("Horizontal=1");
		Assert.Equal(new Vector2(1, 0), Character(0).GetTargetLocation());
		// Vertical -1 moves the target down one grid row to y 1, because screen y runs opposite to
		// grid y, as the negated y in StartLevel shows.
		Play("Vertical=-1");
		Assert.Equal(new Vector2(1, 1), Character(0).GetTargetLocation());
	}

	[Fact]
	public void SoundCuesPlayWhereTheScriptsCallThem()
	{
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(1, 0));
		Assert.Contains("sounds: back\n", Play("d", "b"));
		// The minion at (1,0) blocks the step right, so confirming plays the fail sound.
		Assert.Contains("sounds: fail\n", Play("d", "n"));
		Assert.Contains("sounds: move\n", Play("b", "s", "n"));
		Assert.Contains("sounds: confirm\n", Play("n"));
		Assert.Contains("sounds: valChange\n", Play("d"));
		Assert.Contains("sounds: fail\n", Play("d", "d", "d"));
	}
}
