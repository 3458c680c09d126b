/*
 * Shows an end-of-game message chosen from the static CharacterManagerScript.CurrentState and
 * offers a button hook back to the main menu.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverScreen : MonoBehaviour {

	[SerializeField]
	private Text gameOverText;
	// Use this for initialization
	void Start () 
	{
		CharacterManagerScript.GameState tempS = CharacterManagerScript.CurrentState;
		// States other than these four leave whatever text the scene gave gameOverText.
		if (tempS == CharacterManagerScript.GameState.PlayerDied)
		{
			gameOverText.text = "YOU DIED\r\nStop doing that";
		}
		else if (tempS == CharacterManagerScript.GameState.KilledEnemyWin)
		{
			gameOverText.text = "YOU KILLED AN ENEMY\r\nToo bad you could've used more minions for your raves";
		}
		else if (tempS == CharacterManagerScript.GameState.InfectedEnemyWin)
		{
			gameOverText.text = "YOU INFECTED AN ENEMY\r\nNice job your army grows in power";
		}
		else if (tempS == CharacterManagerScript.GameState.MinionDied)
		{
			gameOverText.text = "YOUR BABY MINION DIED\r\nIt was so cute too";
		}
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void LoadMainMenu()
	{
		// LoadScene by name needs a scene called MainMenu in the build settings.
		SceneManager.LoadScene ("MainMenu");
	}
}
