/*
 * Checks the baby minion's own turn: each turn it takes one step to a free square on the board.
 */
using UnityEngine;
using Xunit;

public class MinionTests : GameTest
{
	[Fact]
	public void BabyMinionTakesOneStepToAFreeSquareEachTurn()
	{
		// Next to the player and the enemy, a refused step costs nothing and the next try starts afresh.
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(1, 1), new Vector2(1, 0));
		// Reseeding after StartLevel fixes the minion's random choice of step for this turn.
		Random.InitState(3);
		Play("n", "n", "n", "n", "n", "wait 11");
		Assert.Equal(new Vector2(2, 0), Character(2).GetCurrentLocation());
		Assert.Equal(2, Character(2).GetCurrentActionPoints());

		Program.Start();
		StartLevel("VS AI", new Vector2(0, 0), new Vector2(4, 3), new Vector2(2, 2));
		for (int turn = 0; turn < 3; turn++)
		{
			Vector2 before = Character(2).GetCurrentLocation();
			Play("n", "n", "n", "n", "n", "wait 11");
			Vector2 after = Character(2).GetCurrentLocation();
			// Each step must cover exactly one square, stay on the 5 by 4 board and avoid the
			// player's and the enemy's squares.
			Assert.Equal(1, Mathf.Abs(after.x - before.x) + Mathf.Abs(after.y - before.y));
			Assert.True(after.x >= 0 && after.x < 5 && after.y >= 0 && after.y < 4);
			Assert.NotEqual(after, Character(0).GetCurrentLocation());
			Assert.NotEqual(after, Character(1).GetCurrentLocation());
		}
	}
}
