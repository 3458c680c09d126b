/*
 * Checks menu navigation: each main-menu panel opens from its button and Back returns to the main
 * panel. The game-over screen shows the message for whatever state it finds on loading.
 */
using UnityEngine.SceneManagement;
using Xunit;
using static CharacterManagerScript;

public class MenuTests : GameTest
{
	const string MainPanel = "buttons: Play | Credits | Instructions\n";

	[Fact]
	public void MainMenuPanelsOpenAndBackReturns()
	{
		Assert.Contains(MainPanel, Program.Screen());
		Assert.Contains("buttons: VS AI | 2 Players | Back\n", Play("click Play"));
		Assert.Contains(MainPanel, Play("click Back"));
		string credits = Play("click Credits");
		Assert.Contains("Credits: ", credits);
		Assert.Contains("buttons: Back\n", credits);
		Assert.Contains(MainPanel, Play("click Back"));
		string instructions = Play("click Instructions");
		Assert.Contains("Instructions: WASD move, N next, B back", instructions);
		// Opening Instructions must hide the credits text, so only one panel shows at a time.
		Assert.DoesNotContain("Credits: ", instructions);
		Assert.Contains(MainPanel, Play("click Back"));
	}

	[Theory]
	[InlineData(GameState.PlayerDied, "YOU DIED")]
	[InlineData(GameState.KilledEnemyWin, "YOU KILLED AN ENEMY")]
	[InlineData(GameState.InfectedEnemyWin, "YOU INFECTED AN ENEMY")]
	[InlineData(GameState.MinionDied, "YOUR BABY MINION DIED")]
	public void GameOverScreenShowsTheStateAndGoesBackToTheMenu(GameState state, string message)
	{
		// The state is set directly and the scene loaded without playing a match; "wait 0.1" lets
		// the screen start before its text is read.
		CurrentState = state;
		SceneManager.LoadScene("GameOverScreen");
		Assert.Contains("Message: " + message, Play("wait 0.1"));
		Assert.StartsWith("== MainMenu ==", Play("click Main Menu"));
	}
}
