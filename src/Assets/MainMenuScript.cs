/*
 * Drives the main menu by showing one of four panel GameObjects at a time and loading a level
 * scene when asked. The public methods are meant as UI button hooks.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuScript : MonoBehaviour 
{
	#region Variables
	[SerializeField]
	private GameObject mainMenuHolder;
	[SerializeField]
	private GameObject playFirstHolder;
	[SerializeField]
	private GameObject creditsHolder;
	[SerializeField]
	private GameObject instructionsHolder;

	private enum MainMenuState{MainMenu, Play, Credits, Instructions};
	private MainMenuState currentState = MainMenuState.MainMenu;
	#endregion
	
	//Use this for initialization
	void Start () 
	{
		// Forces the main panel to be the visible one no matter which panels were active when the
		// scene was saved.
		SetStateToMainMenu ();
	}
	#region Update
	// Update is called once per frame
	void Update () 
	{
		if (currentState == MainMenuState.MainMenu) {
			return;
		}
		else if (currentState == MainMenuState.Play) {
			return;
		}
		else if (currentState == MainMenuState.Credits) {
			return;
		}
		else if (currentState == MainMenuState.Instructions) {
			return;
		}
	}
	#endregion

	#region Scene Loader functions
	public void LoadVsAiLevel()
	{
		// Both loaders need scenes with these exact names in the build settings.
		SceneManager.LoadScene ("LevelAI");
	}

	public void Load2PlayerLevel()
	{
		SceneManager.LoadScene ("Level2P");
	}
	#endregion

	#region State Changers
	public void SetStateToMainMenu()
	{
		// Each state changer activates exactly one of the four holders and hides the other three.
		// All four references must be assigned in the Inspector, or SetActive throws.
		mainMenuHolder.SetActive (true);
		playFirstHolder.SetActive (false);
		creditsHolder.SetActive (false);
		instructionsHolder.SetActive (false);
	}

	public void SetStateToPlay()
	{
		mainMenuHolder.SetActive (false);
		playFirstHolder.SetActive (true);
		creditsHolder.SetActive (false);
		instructionsHolder.SetActive (false);
	}

	public void SetStateToCredits()
	{
		mainMenuHolder.SetActive (false);
		playFirstHolder.SetActive (false);
		creditsHolder.SetActive (true);
		instructionsHolder.SetActive (false);
	}

	public void SetStateToInstructions()
	{
		mainMenuHolder.SetActive (false);
		playFirstHolder.SetActive (false);
		creditsHolder.SetActive (false);
		instructionsHolder.SetActive (true);
	}
	#endregion
}
