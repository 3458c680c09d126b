/*
 * Plays whole VS AI turns and checks, through the returned screen text and the characters'
 * getters, what the enemy chooses and when its choice takes effect. Each test places the player,
 * enemy and minion, ends the player's turn with five "n" presses, then advances game time with
 * "wait" commands.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : GameTest
{
	const string PassTurn = "n";

	[Fact]
	public void EnemyMovesAttacksAlongTheRowAndChargesDodgeStepByStep()
	{
		StartLevel("VS AI", new Vector2(2, 3), new Vector2(4, 3), new Vector2(0, 0));
		// The move sound is already on the screen that ends the player's turn.
		Assert.Contains("sounds: move\n", Play(PassTurn, PassTurn, PassTurn, PassTurn, PassTurn));
		Play("wait 2");
		// After two more seconds the enemy still reports its start square, so the test expects its
		// move to land only later.
		Assert.Equal(new Vector2(4, 3), Character(1).GetCurrentLocation());
		Assert.Contains("sounds: attack\n", Play("wait 1"));
		Assert.Equal(new Vector2(3, 3), Character(1).GetCurrentLocation());
		Play("wait 2.5");
		// The player, who starts at 10 HP, is expected to be at 5 after the enemy's hit.
		Assert.Equal(5, Character(0).GetCurrentHealth());
		Assert.Contains("Info: Player ap left: 3", Play("wait 5"));
		// After the enemy's turn, the player's turn returns with 3 AP and the enemy keeps 1 dodge
		// point.
		Assert.Equal(1, Character(1).GetDodgePoints());
	}

	[Fact]
	public void EnemyAtCriticalHealthChargesDefendInstead()
	{
		StartLevel("VS AI", new Vector2(0, 3), new Vector2(4, 3), new Vector2(0, 0));
		Character(1).TakeDamage(8);
		Play(PassTurn, PassTurn, PassTurn, PassTurn, PassTurn, "wait 6");
		Assert.Equal(1, Character(1).GetDefendPoints());
		Assert.Equal(0, Character(1).GetDodgePoints());
	}

	[Fact]
	public void EnemyWithNoApLeftDoesNotHitAgain()
	{
		StartLevel("VS AI", new Vector2(1, 3), new Vector2(3, 3), new Vector2(4, 0));
		Play(PassTurn, PassTurn, PassTurn, PassTurn, PassTurn, "wait 11");
		Assert.Equal(5, Character(0).GetCurrentHealth());
		Play("w", "w", "w", "n", "wait 11");
		Assert.Equal(new Vector2(2, 0), Character(1).GetCurrentLocation());
		Assert.Equal(5, Character(0).GetCurrentHealth());
	}

	[Fact]
	public void EnemyDoesNotMoveOntoThePlayer()
	{
		StartLevel("VS AI", new Vector2(2, 0), new Vector2(2, 3), new Vector2(0, 3));
		Play(PassTurn, PassTurn, PassTurn, PassTurn, PassTurn, "wait 11");
		Assert.Equal(new Vector2(2, 3), Character(1).GetCurrentLocation());
		Play("s", "n");
		Assert.Equal(new Vector2(2, 1), Character(0).GetCurrentLocation());
	}
}
