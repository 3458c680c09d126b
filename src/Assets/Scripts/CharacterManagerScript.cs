/*
 * Runs the turn-based match on the grid held by MapScript. Start places every character on a free
 * tile chosen by its affiliation, resets each one and gives the first turn to the character at
 * index 0. While the game is not over, each frame lets the current character act and snaps its
 * model and targeter onto tile positions. It also refreshes tile highlights, buttons and the info
 * text, and passes the turn on once that character reaches Wait. HandleGameOver then scans health
 * and infection, sets the static result state and, through a coroutine, loads the game-over scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterManagerScript : MonoBehaviour 
{
    public enum GameState
    {
        Playing,
        PlayerDied,
        MinionDied,
        InfectedEnemyWin,
        KilledEnemyWin
    }

    /// <summary>
    /// Static, so the value can still be read after LoadGameOver changes the scene and this object
    /// is gone.
    /// </summary>
    public static GameState CurrentState = GameState.Playing;
    /// <summary>
    /// Only Start clears this in this class, so once set, turns, highlights and game-over checks
    /// stop for good.
    /// </summary>
    bool isGameOver = false;

    [SerializeField] MapScript mapScript;

    [SerializeField] Button moveButton;
    [SerializeField] Button attackButton;
    [SerializeField] Button defendButton;
    [SerializeField] Button dodgeButton;
    [SerializeField] Button infectButton;

    [SerializeField] Text gameOverText;
    [SerializeField] Text infoText;
    /// <summary>
    /// Index into MapScript.GetCharacters() of the character whose turn it is; it wraps back to 0
    /// after the last one.
    /// </summary>
    [SerializeField] int currentObjectTurn = 0;

    void Start()
    {
        isGameOver = false;

        // Characters are placed one at a time, so each later draw is checked against the locations
        // already assigned.
        for (int i = 0; i < MapScript.GetCharacters().Count; i++)
        {
            RandomizeStartPoints(MapScript.GetCharacters()[i]);
            // StartGame runs after placement so that its copy of the current cell into the target
            // cell uses the new location, which puts the targeter on the character's own tile.
            MapScript.GetCharacters()[i].StartGame();

            // Row-major tile index: on a map 5 tiles wide, cell (2, 1) becomes 2 + 1 * 5 = 7.
            int indexLocation = (int)MapScript.GetCharacters()[i].GetCurrentLocation().x
                               + ((int)MapScript.GetCharacters()[i].GetCurrentLocation().y * MapScript.GetXTileCount());
            MapScript.GetCharacters()[i].gameObject.transform.position = MapScript.GetTiles()[indexLocation].gameObject.transform.position;


            int targeterIndexLocation = (int)MapScript.GetCharacters()[i].GetTargetLocation().x
                               + ((int)MapScript.GetCharacters()[i].GetTargetLocation().y * MapScript.GetXTileCount());
            MapScript.GetCharacters()[i].GetTargeterObject().transform.position = MapScript.GetTiles()[targeterIndexLocation].gameObject.transform.position;
        }

        // Only character 0 starts in Move, since StartGame left everyone in Wait; the list needs
        // at least one character here.
        MapScript.GetCharacters()[0].SetCurrentAction(CharacterScript.Action.Move);
        currentObjectTurn = 0;
    }

    void Update()
    {
        // HandleTurns runs before HandleGameOver in the same frame, so a hit landed this frame is
        // judged at once.
        if (!isGameOver)
        {
            HandleTurns();
            gameOverText.gameObject.SetActive(false);
        }
        else
        {
            gameOverText.gameObject.SetActive(true);
        }

        // Once any end is found, HandleGameOver is no longer called, so LoadGameOver is started
        // from that one frame only.
        if (!isGameOver)
        {
            HandleGameOver();
        }

    }

    void RandomizeStartPoints(CharacterScript characterToRand)
    {
        // Draws cells until no character occupies the drawn one; the character being placed is
        // checked too, so its own current cell counts as taken.
        bool isValid = false;
        int xRand = 0, yRand = 0;

        while(!isValid)
        {
            if(characterToRand.GetCurrentAffiliation() == CharacterScript.Affiliation.Friendly)
            {
                // The integer Random.Range excludes its upper bound, so friendly characters land
                // in the 3 by 3 corner, with x and y each from 0 to 2.
                xRand = Random.Range(0, 3);
                yRand = Random.Range(0, 3);

                if(xRand < 0)
                {
                    xRand = 0;
                }
                if(yRand < 0)
                {
                    yRand = 0;
                }
            }
            else if(characterToRand.GetCurrentAffiliation() == CharacterScript.Affiliation.Enemy)
            {
                // Enemies draw from 2 up to the last column and row; on a 5 by 5 map, x and y are
                // each from 2 to 4.
                xRand = Random.Range(2, MapScript.GetXTileCount());
                yRand = Random.Range(2, MapScript.GetYTileCount());

                if (xRand >= MapScript.GetXTileCount())
                {
                    xRand = MapScript.GetXTileCount() - 1;
                }
                if (yRand >= MapScript.GetYTileCount())
                {
                    yRand = MapScript.GetYTileCount() - 1;
                }
            }
            else
            {
                xRand = Random.Range(0, MapScript.GetXTileCount());
                yRand = Random.Range(0, MapScript.GetYTileCount());
            }
            

            // A match sets isValid to false and stops the pass; a full pass with no match leaves
            // it true.
            for (int i = 0; i < MapScript.GetCharacters().Count; i++)
            {
                if(MapScript.GetCharacters()[i].GetCurrentLocation() == new Vector2(xRand, yRand))
                {
                    isValid = false;
                    break;
                }
                else if (MapScript.GetCharacters()[i].GetCurrentLocation() != new Vector2(xRand, yRand))
                {
                    isValid = true; 
                }
            }
        }

        Debug.Log("X: " + xRand + " Y: " + yRand);
        characterToRand.SetCurrentLocation(new Vector2(xRand, yRand));
    }

    void HandleTurns()
    {
        if (currentObjectTurn < MapScript.GetCharacters().Count)
        {
            HandleButtons();
            HandleText();

            // The character updates its own action and cells here; the lines below only move its
            // model and targeter to match.
            MapScript.GetCharacters()[currentObjectTurn].HandleActions();

            int indexLocation = (int)MapScript.GetCharacters()[currentObjectTurn].GetCurrentLocation().x
                               + ((int)MapScript.GetCharacters()[currentObjectTurn].GetCurrentLocation().y * MapScript.GetXTileCount());
            MapScript.GetCharacters()[currentObjectTurn].gameObject.transform.position = MapScript.GetTiles()[indexLocation].gameObject.transform.position;


            int targeterIndexLocation = (int)MapScript.GetCharacters()[currentObjectTurn].GetTargetLocation().x
                               + ((int)MapScript.GetCharacters()[currentObjectTurn].GetTargetLocation().y * MapScript.GetXTileCount());
            MapScript.GetCharacters()[currentObjectTurn].GetTargeterObject().transform.position = MapScript.GetTiles()[targeterIndexLocation].gameObject.transform.position;

            //BELOW code checks to see if a tile is targeted and if so it highlights accordinly.

            List<int> indexLocationForAllTilesTargeted = new List<int>();
            // Collects a tile index for every cell the current character targets, using the same x
            // + y * width rule.
            for (int i = 0; i < MapScript.GetCharacters()[currentObjectTurn].GetLocationsTargeted().Count; i++)
            {
                int indexLocationForTilesTargeted = (int)MapScript.GetCharacters()[currentObjectTurn].GetLocationsTargeted()[i].x
                               + ((int)MapScript.GetCharacters()[currentObjectTurn].GetLocationsTargeted()[i].y * MapScript.GetXTileCount());

                indexLocationForAllTilesTargeted.Add(indexLocationForTilesTargeted);
            }
            // Every tile is set each frame, so a highlight disappears as soon as the targeted list
            // stops naming its tile.
            for (int i = 0; i < MapScript.GetTiles().Count; i++)
            {
                if(indexLocationForAllTilesTargeted.Contains(i))
                {
                    MapScript.GetTiles()[i].SetHighlighted(true);
                }
                else
                {
                    MapScript.GetTiles()[i].SetHighlighted(false);
                }
            }

            // Reaching Wait ends this turn. The next index, wrapping from the last to 0, gets
            // StartTurn, which resets its points and puts it in Move.
            if (MapScript.GetCharacters()[currentObjectTurn].GetCurrentAction() == CharacterScript.Action.Wait)
            {
                currentObjectTurn++;
                if (currentObjectTurn >= MapScript.GetCharacters().Count)
                {
                    currentObjectTurn = 0;
                }

                MapScript.GetCharacters()[currentObjectTurn].StartTurn();
            }
        }
    }

    /// <summary>
    /// Selects the button for the action in progress; Wait returns at once, and PickAction matches
    /// no branch, so the selection stays as it was.
    /// </summary>
    void HandleButtons()
    {
        //Chooses screen to highlight based on what actions have not been chosen and what actions have been used up.
        CharacterScript.Action currentAction = MapScript.GetCharacters()[currentObjectTurn].GetCurrentAction();
        if (currentAction == CharacterScript.Action.Wait)
        {
            return;
        }
        else if (currentAction == CharacterScript.Action.Move)
        {
            moveButton.Select();
        }
        else if (currentAction == CharacterScript.Action.Attack)
        {
            attackButton.Select();
        }
        else if (currentAction == CharacterScript.Action.Defend)
        {
            defendButton.Select();
        }
        else if (currentAction == CharacterScript.Action.Dodge)
        {
            dodgeButton.Select();
        }
        else if (currentAction == CharacterScript.Action.Infect)
        {
            infectButton.Select();
        }
    }

    void HandleText() //This is the text on the screen. Keeps track of information.
    {
        string newDodgeText = "";
        // Dodge points 0 to 3 map to the chances that CharacterScript.TakeDamage tests; any other
        // value leaves the text empty.
        if (MapScript.GetCharacters()[currentObjectTurn].GetDodgePoints() == 0)
        {
            newDodgeText = "0%";
        }
        if (MapScript.GetCharacters()[currentObjectTurn].GetDodgePoints() == 1)
        {
            newDodgeText = "25%";
        }
        if (MapScript.GetCharacters()[currentObjectTurn].GetDodgePoints() == 2)
        {
            newDodgeText = "33%";
        }
        if (MapScript.GetCharacters()[currentObjectTurn].GetDodgePoints() == 3)
        {
            newDodgeText = "50%";
        }

        infoText.text = MapScript.GetCharacters()[currentObjectTurn].GetCharacterName() + " ap left: "
            + MapScript.GetCharacters()[currentObjectTurn].GetCurrentActionPoints().ToString() + "\r\n"
            + "Defend Points: " + MapScript.GetCharacters()[currentObjectTurn].GetDefendPoints() + "\r\n"
            + "Dodge Chance: " + newDodgeText;
    }

    void HandleGameOver() //Code that picks if your dead you won etc.
    {
        for (int i = 0; i < MapScript.GetCharacters().Count; i++)
        {
            // Health of zero or less ends the game and the tag picks the result. A character with
            // another tag that is infected is replaced by a Minion prefab from Resources at the
            // same position.
            if(MapScript.GetCharacters()[i].GetCurrentHealth() <= 0)
            {
                isGameOver = true;

                if(MapScript.GetCharacters()[i].gameObject.tag == "Player")
                {
                    CurrentState = GameState.PlayerDied;
                }
                else if(MapScript.GetCharacters()[i].gameObject.tag == "Enemy")
                {
                    CurrentState = GameState.KilledEnemyWin;
                }
                else if(MapScript.GetCharacters()[i].gameObject.tag == "Minion")
                {
                    CurrentState = GameState.MinionDied;
                }
                else if (MapScript.GetCharacters()[i].GetIsInfected())
                {
                    GameObject minion = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/Minion"));
                    minion.transform.position = MapScript.GetCharacters()[i].transform.position;
                    MapScript.GetCharacters()[i].gameObject.SetActive(false);

                    CurrentState = CharacterManagerScript.GameState.InfectedEnemyWin;
                }

                // Every character that ends the game in the same pass starts its own LoadGameOver,
                // and the last one scanned decides CurrentState.
                StartCoroutine(LoadGameOver());
            }
            else if(MapScript.GetCharacters()[i].GetIsInfected())
            {
                // A living character that is infected also ends the game as InfectedEnemyWin and
                // is replaced by a Minion, as a dead infected one is.
                isGameOver = true;
                GameObject newMinion = (GameObject)Instantiate(Resources.Load<GameObject>("Prefabs/Minion"));
                newMinion.transform.position = MapScript.GetCharacters()[i].gameObject.transform.position;
                MapScript.GetCharacters()[i].gameObject.SetActive(false);
                CurrentState = CharacterManagerScript.GameState.InfectedEnemyWin;
                StartCoroutine(LoadGameOver());
            }
        }
    }

    IEnumerator LoadGameOver()
    {
        // Waits 2.5 seconds of scaled time so the final state stays on screen with the game-over
        // text before GameOverScreen loads.
        yield return new WaitForSeconds(2.5f);
        SceneManager.LoadScene("GameOverScreen");
    }
}
