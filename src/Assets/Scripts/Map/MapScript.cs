/*
 * Publishes this map's serialized tile list, character list and tagged player through static
 * fields, so other code can read map state through static getters without holding the component.
 * Awake, Start and every Update reassign the statics from the serialized fields. The player static
 * is set only in Update, so GetPlayer returns null before this component's first frame update.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapScript : MonoBehaviour
{
	#region serialized
	//On the map and being rendered and updated
	[SerializeField] private PlayerControllerScript playerOnMap;
	[SerializeField] private List<TileScript> mapTiles = new List<TileScript>();
	[SerializeField] private List<CharacterScript> charactersOnMap = new List<CharacterScript>();
	#endregion

	#region static
	//Global Info
	private static List<TileScript> Tiles = new List<TileScript>();
	private static List<CharacterScript> Characters = new List<CharacterScript>();
	private static PlayerControllerScript Player;
	#endregion

	private void Awake()
	{
		// The statics then hold the same list objects as the serialized fields, so edits made
		// through GetTiles also change mapTiles.
		Tiles = mapTiles;
		Characters = charactersOnMap;
	}

	// Start is called before the first frame update
	void Start()
    {
		Tiles = mapTiles;
		Characters = charactersOnMap;
	}

    // Update is called once per frame
    void Update()
    {
		//Find Important Info
		FindPlayer();
		// Runs after FindPlayer so the static gets this frame's result; when no tagged player is
		// found, the previous playerOnMap stays.
		Player = playerOnMap;
		Tiles = mapTiles;
		Characters = charactersOnMap;
	}

	public void FindPlayer()
	{
		GameObject playerObject = GameObject.FindGameObjectWithTag("Player");
		if (playerObject == null)
		{
			return;
		}

		PlayerControllerScript player = playerObject.GetComponent<PlayerControllerScript>();

		// A tagged object without this component leaves playerOnMap unchanged.
		if (player != null)
		{
			playerOnMap = player;
		}
	}

	public void FindAllCharacters()
	{
		
	}

	/// <summary>
	/// Constant 5 columns by 4 rows, whatever mapTiles holds.
	/// </summary>
	public static int GetXTileCount()
	{
		return 5;
	}
	public static int GetYTileCount()
	{
		return 4;
	}

	public List<TileScript> GetMapTiles()
	{
		return mapTiles;
	}
	public List<CharacterScript> GetCharactersOnMap()
	{
		return charactersOnMap;
	}

	//Getters
	public static List<TileScript> GetTiles()
	{
		return Tiles;
	}
	public static List<CharacterScript> GetCharacters()
	{
		return Characters;
	}
	public static PlayerControllerScript GetPlayer()
	{
		return Player;
	}
}
