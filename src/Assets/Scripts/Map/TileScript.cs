//This Script will provide tile information

using UnityEngine;

public class TileScript : MonoBehaviour
{
	#region Enums
	public enum Territory { Friendly, Enemy, Neutral };
	#endregion

	#region Variables
	//Objects that can be changed
	[SerializeField] private GameObject highlightObject;

	//Important Tile Objects
	[SerializeField] private Territory currentTerritory;
	[SerializeField] private CharacterScript.Affiliation currentAffiliation;

	//Tile Status
	private bool isHighlighted = false;
	#endregion

	#region Base Methods
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
		// The highlight object follows the flag every frame, so highlightObject must be assigned
		// in the inspector.
		highlightObject.SetActive(isHighlighted);
    }
	#endregion

	#region Getters
	public GameObject GetHighlightObject()
	{
		return highlightObject;
	}

	public Territory GetCurrentTerritory()
	{
		return currentTerritory;
	}

	public CharacterScript.Affiliation GetCurrentAffiliation()
	{
		return currentAffiliation;
	}

	public bool IsHighlighted()
	{
		return isHighlighted;
	}
	#endregion

	#region Setters
	/// <summary>
	/// This only sets the flag. The highlight shows or hides on this tile's next Update.
	/// </summary>
	public void SetHighlighted(bool highlight)
	{
		isHighlighted = highlight;
	}
	#endregion
}
