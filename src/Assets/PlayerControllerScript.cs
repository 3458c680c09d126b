/*
 * Drives a player character from controller input inside the CharacterScript turn framework. Each
 * HandleActions call runs one step of the current action: Move, Attack, Defend, Dodge or Infect.
 * Most of these read ControllerProfileScript.GetLastDirection to build targets or spend action
 * points. They commit on the Next button, or at once when lastActionPoints is not above zero.
 * Committing calls NextAction, snapshots the action points and clears locationsTargeted. The Back
 * button gives up the current plan. On the commit and Back branches, Move, Attack, Defend and
 * Dodge play confirm, back or fail sounds; Infect plays none. canMove is shared by every targeter
 * and point charger: it makes a held direction count once, until the input returns to zero.
 */
using UnityEngine;

public class PlayerControllerScript : CharacterScript 
{
	[SerializeField]
	private ControllerProfileScript playerControllerProfileScript;
	private bool canMove = true;

	/// <summary>
	/// This empty override keeps the base Start from running, since it is never called through
	/// base.
	/// </summary>
	protected override void Start()
	{
	}

	//Update is called once per frame
	protected override void Update () 
	{
		// Only the health text is refreshed here; the base Update is not called.
		SetHealthText ();
	}

	public override void HandleActions()
	{
		if (currentAction == Action.Wait)
		{
		}
		else if (currentAction == Action.Move)
		{
			MovePlayer ();
		}
		else if (currentAction == Action.Attack)
		{
			Attack ();
		}
		else if (currentAction == Action.Defend)
		{
			Defend ();
		}
		else if (currentAction == Action.Dodge) 
		{
			Dodge ();
		}
		else if (currentAction == Action.Infect) 
		{
			Infect ();
		}
	}

	public override void NextAction()
	{
		// Full cycle: Wait, Move, Attack, Defend, Dodge, Infect, then back to Wait.
		if (currentAction == Action.Wait)
		{
			currentAction = Action.Move;
		}
		else if (currentAction == Action.Move)
		{
			currentAction = Action.Attack;
		}
		else if (currentAction == Action.Attack)
		{
			currentAction = Action.Defend;
		}
		else if (currentAction == Action.Defend)
		{
			currentAction = Action.Dodge;
		}
		else if (currentAction == Action.Dodge)
		{
			currentAction = Action.Infect;
		}
		else if (currentAction == Action.Infect)
		{
			currentAction = Action.Wait;
		}
	}

	protected override void Infect ()
	{
		InfectTargeter ();
		// Characters on the targeted tiles are checked only on commit; the area itself is rebuilt
		// on every call.
		if (playerControllerProfileScript.IsNextButtonPushed() || lastActionPoints <= 0)
		{
			for (int i = 0; i < MapScript.GetCharacters ().Count; i++) 
			{
				if (locationsTargeted.Contains (MapScript.GetCharacters () [i].GetCurrentLocation ()) && 
					MapScript.GetCharacters () [i] != this &&
				    MapScript.GetCharacters () [i].GetCurrentAffiliation() != this.GetCurrentAffiliation()) 
					{
						// The float cast keeps the ratio fractional even when both values are
						// integers, so health 3 of max 10 gives 0.3. Only targets at or below
						// critalhealthPercent are infected.
						float tempF = (float)MapScript.GetCharacters () [i].GetCurrentHealth () / 
							MapScript.GetCharacters () [i].GetMaxHealth ();
					if (tempF <= critalhealthPercent) 
						{
							Debug.Log ("INFECTED: " + MapScript.GetCharacters () [i].GetCharacterName ());
							MapScript.GetCharacters () [i].SetIsInfected ();
						}
					}
					
			}
			NextAction ();
			lastActionPoints = currentActionPoints;
			locationsTargeted.Clear ();
		}
	}

	/// <summary>
	/// Builds a diamond of tiles around the current position with reach equal to
	/// currentActionPoints. For each i from 1, it adds the four straight tiles at distance i and
	/// the four diagonal tiles at offset i-1. When i is 1, the diagonals are the character's own
	/// tile. For example, from (2,2) with 2 points it gives 13 tiles: the centre, (2,1), (3,2),
	/// (2,3), (1,2), the four tiles two steps straight out, and (3,1), (3,3), (1,3), (1,1). Off-map
	/// tiles and tiles already in the list are skipped. Infect excludes the character itself.
	/// </summary>
	protected override void InfectTargeter ()
	{
		for (int i = 1; i <= currentActionPoints; i++) 
		{
			if ((currentXLoc >= 0 && currentXLoc < MapScript.GetXTileCount ()) && (currentYLoc - i >= 0 && currentYLoc - i < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc, currentYLoc - i);
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}			
			if ((currentXLoc + i >= 0 && currentXLoc + i < MapScript.GetXTileCount ()) && (currentYLoc >= 0 && currentYLoc < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc + i, currentYLoc);
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}			
			if ((currentXLoc >= 0 && currentXLoc < MapScript.GetXTileCount ()) && (currentYLoc + i >= 0 && currentYLoc + i < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc, currentYLoc + i);
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}
			if ((currentXLoc -  i >= 0 && currentXLoc - i < MapScript.GetXTileCount ()) && (currentYLoc >= 0 && currentYLoc < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc - i, currentYLoc);
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}
			if ((currentXLoc + (i-1) >= 0 && currentXLoc + (i-1) < MapScript.GetXTileCount ()) && (currentYLoc - (i-1) >= 0 && currentYLoc - (i-1) < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc + (i-1), currentYLoc - (i-1));
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}			
			if ((currentXLoc + (i-1) >= 0 && currentXLoc + (i-1) < MapScript.GetXTileCount ()) && (currentYLoc + (i-1) >= 0 && currentYLoc + (i-1) < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc + (i-1), currentYLoc + (i-1));
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}			
			if ((currentXLoc - (i-1) >= 0 && currentXLoc - (i-1) < MapScript.GetXTileCount ()) && (currentYLoc + (i-1) >= 0 && currentYLoc + (i-1) < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc - (i-1), currentYLoc + (i-1));
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}
			if ((currentXLoc - (i-1) >= 0 && currentXLoc - (i-1) < MapScript.GetXTileCount ()) && (currentYLoc - (i-1) >= 0 && currentYLoc - (i-1) < MapScript.GetYTileCount ()))
			{
				Vector2 tempV = new Vector2 (currentXLoc - (i-1), currentYLoc - (i-1));
				if (!locationsTargeted.Contains (tempV)) 
				{
					locationsTargeted.Add (tempV);
				}
			}
		}
	}

	protected override void Dodge ()
	{
		// Confirm and back work the same way as in Defend; see the notes there.
		ChargeDodgePoints ();
		if (playerControllerProfileScript.IsNextButtonPushed() || lastActionPoints <= 0)
		{
			NextAction ();
			lastActionPoints = currentActionPoints;
			locationsTargeted.Clear ();
			if (lastActionPoints > 0) 
			{
				SoundPlayerScript.PlayConfirmSound ();
			}
		}
		else if (playerControllerProfileScript.IsBackButtonPushed()) 
		{
			SetActionPointsToLast ();
			currentDodgePoints = 0;
			locationsTargeted.Clear ();
			SoundPlayerScript.PlayBackSound ();
		}
	}

	/// <summary>
	/// Right or up moves one action point into the dodge pool, and left or down moves one back.
	/// Each direction needs the input to return to zero first. Three points and two separate right
	/// presses leave dodge 2 and action 1.
	/// </summary>
	protected override void ChargeDodgePoints ()
	{
		Vector2 tempV = playerControllerProfileScript.GetLastDirection ();

		if (tempV == Vector2.zero)
			canMove = true;

		else if ((tempV == Vector2.right || tempV == Vector2.up) && (canMove)) 
		{
			if (currentActionPoints > 0) 
			{
				currentDodgePoints += 1;
				currentActionPoints -= 1;
				SoundPlayerScript.PlayValChangeSound ();
			}
			else
			{
				SoundPlayerScript.PlayFailSound ();
			}
			canMove = false;
		} 
		else if ((tempV == Vector2.left || tempV == Vector2.down) && (canMove)) 
		{
			if (currentDodgePoints > 0) 
			{
				currentDodgePoints -= 1;
				currentActionPoints += 1;
				SoundPlayerScript.PlayValChangeSound ();
			}
			else
			{
				SoundPlayerScript.PlayFailSound ();
			}
			canMove = false;
		}
	}

	protected override void Defend()
	{
		ChargeDefencePoints ();
		// The confirm sound plays only when points remain, so an automatic commit with no points
		// passes silently.
		if (playerControllerProfileScript.IsNextButtonPushed() || lastActionPoints <= 0)
		{
			NextAction ();
			lastActionPoints = currentActionPoints;
			locationsTargeted.Clear ();
			if (lastActionPoints > 0) 
			{
				SoundPlayerScript.PlayConfirmSound ();
			}
		}
		else if (playerControllerProfileScript.IsBackButtonPushed()) 
		{
			// Back hands the action-point reset to SetActionPointsToLast and zeroes the defence
			// points.
			SetActionPointsToLast ();
			currentDefendPoints = 0;
			locationsTargeted.Clear ();
			SoundPlayerScript.PlayBackSound ();
		}
	}

	/// <summary>
	/// Same charging rule as ChargeDodgePoints, but it fills currentDefendPoints. An empty pool or
	/// no action points plays the fail sound instead.
	/// </summary>
	protected override void ChargeDefencePoints()
	{
		Vector2 tempV = playerControllerProfileScript.GetLastDirection ();

		if (tempV == Vector2.zero)
			canMove = true;

		else if ((tempV == Vector2.right || tempV == Vector2.up) && (canMove)) 
		{
			if (currentActionPoints > 0) 
			{
				currentDefendPoints += 1;
				currentActionPoints -= 1;
				SoundPlayerScript.PlayValChangeSound ();
			}
			else
			{
				SoundPlayerScript.PlayFailSound ();
			}
			canMove = false;
		} 
		else if ((tempV == Vector2.left || tempV == Vector2.down) && (canMove)) 
		{
			if (currentDefendPoints > 0) 
			{
				currentDefendPoints -= 1;
				currentActionPoints += 1;
				SoundPlayerScript.PlayValChangeSound ();
			}
			else
			{
				SoundPlayerScript.PlayFailSound ();
			}
			canMove = false;
		}
	}

	protected override void Attack()
	{
		AttackTargeter ();
		if (playerControllerProfileScript.IsNextButtonPushed() || lastActionPoints <= 0)
		{
			for (int i = 0; i < MapScript.GetCharacters ().Count; i++) 
			{
				if (locationsTargeted.Contains (MapScript.GetCharacters () [i].GetCurrentLocation ()) && 
					MapScript.GetCharacters () [i] != this &&
				    MapScript.GetCharacters () [i].GetCurrentAffiliation() != this.GetCurrentAffiliation()) 
				{
					// Every extra tile in the reach costs one damage, because the count includes
					// the starting tile. With damage 5 and three targeted tiles, each hit enemy
					// takes 3.
					MapScript.GetCharacters () [i].TakeDamage (damage - (locationsTargeted.Count - 1));
				}
			}
			// The target goes back to the character's own tile so the next targeter starts from
			// there.
			targetXLoc = currentXLoc;
			targetYLoc = currentYLoc;

			NextAction ();
			lastActionPoints = currentActionPoints;

			locationsTargeted.Clear ();
			if (lastActionPoints > 0) 
			{
				SoundPlayerScript.PlayConfirmSound ();
			}
		}
		else if (playerControllerProfileScript.IsBackButtonPushed()) 
		{
			targetXLoc = currentXLoc;
			targetYLoc = currentYLoc;
			SetActionPointsToLast ();
			locationsTargeted.Clear ();
			SoundPlayerScript.PlayBackSound ();
		}
	}

	/// <summary>
	/// The reach grows only horizontally and only toward directionFacing, one tile per action point
	/// and one tile per separate press. A step into a tile already in the list costs nothing.
	/// </summary>
	protected override void AttackTargeter ()
	{
		Vector2 tempV = playerControllerProfileScript.GetLastDirection ();

		int tempTargetX = targetXLoc;
		int tempTargetY = targetYLoc;

		if (tempV == Vector2.zero) 
		{
			canMove = true;
		}
		else if (tempV == Vector2.right && canMove && this.directionFacing == Vector2.right)
		{
			if (currentActionPoints > 0 && !locationsTargeted.Contains (new Vector2 (targetXLoc + 1, targetYLoc))) 
			{
				tempTargetX += 1;
				currentActionPoints -= 1;
			}
			canMove = false;
		}
		else if (tempV == Vector2.left && canMove && this.directionFacing == Vector2.left)
		{
			if (currentActionPoints > 0 && !locationsTargeted.Contains (new Vector2 (targetXLoc - 1, targetYLoc))) 
			{
				tempTargetX -= 1;
				currentActionPoints -= 1;
			}
			canMove = false;
		}

		// A step clamped at the map edge gets its action point refunded.
		if (tempTargetX < 0) 
		{
			tempTargetX = 0;
			currentActionPoints += 1;
		}
		else if (tempTargetX >= MapScript.GetXTileCount()) 
		{
			tempTargetX = MapScript.GetXTileCount() - 1;
			currentActionPoints += 1;
		}

		if (tempTargetY < 0) 
		{
			tempTargetY = 0;
			currentActionPoints += 1;
		}
		else if (tempTargetY >= MapScript.GetYTileCount()) 
		{
			tempTargetY = MapScript.GetYTileCount() - 1;
			currentActionPoints += 1;
		}

		targetXLoc = tempTargetX;
		targetYLoc = tempTargetY;

		Vector2 v = new Vector2 (targetXLoc, targetYLoc);
		if (!locationsTargeted.Contains (v)) 
		{
			locationsTargeted.Add (v);
		}

	}

	protected override void MovePlayer()
	{
		FindMovementTargetSquare ();

		// FindMovementTargetSquare runs on every call, so the path grows one tile per separate
		// press until Next or Back.
		if (playerControllerProfileScript.IsNextButtonPushed())
		{
			bool moveLegalAnswer = true;

			for (int i = 0; i < MapScript.GetCharacters ().Count; i++) 
			{
				// The move is refused if another character stands on any tile of the planned path,
				// not only on the destination.
				if (locationsTargeted.Contains (MapScript.GetCharacters () [i].GetCurrentLocation ()) && MapScript.GetCharacters () [i] != this) 
				{
					moveLegalAnswer = false;
				}
			}

			if (moveLegalAnswer) 
			{
				currentXLoc = targetXLoc;
				currentYLoc = targetYLoc;

				NextAction ();

				lastActionPoints = currentActionPoints;

				locationsTargeted.Clear ();
				SoundPlayerScript.PlayMoveSound ();
			} 
			else 
			{
				Debug.Log ("CAN'T MOVE");
				SoundPlayerScript.PlayFailSound ();
			}
		}
		else if (playerControllerProfileScript.IsBackButtonPushed()) 
		{
			targetXLoc = currentXLoc;
			targetYLoc = currentYLoc;
			SetActionPointsToLast ();
			locationsTargeted.Clear ();
			SoundPlayerScript.PlayBackSound ();
		}
	}

	protected override void FindMovementTargetSquare ()
	{
		// Up lowers y and down raises it, so row 0 is the top.
		Vector2 tempV = playerControllerProfileScript.GetLastDirection ();

		int tempTargetX = targetXLoc;
		int tempTargetY = targetYLoc;

		if (tempV == Vector2.zero)
		{
			canMove = true;
		}
		else if (tempV == Vector2.up && canMove)
		{
			// A step back onto a tile already in the path is refused, so the path cannot double
			// back to shorten itself.
			if (currentActionPoints > 0 && !locationsTargeted.Contains (new Vector2 (targetXLoc, targetYLoc - 1))) 
			{
				tempTargetY -= 1;
				currentActionPoints -= 1;
			}
			canMove = false;
		}
		else if (tempV == Vector2.right && canMove)
		{
			if (currentActionPoints > 0 && !locationsTargeted.Contains (new Vector2 (targetXLoc + 1, targetYLoc))) 
			{
				tempTargetX += 1;
				currentActionPoints -= 1;
			}
			canMove = false;
		}
		else if (tempV == Vector2.down && canMove)
		{
			if (currentActionPoints > 0 && !locationsTargeted.Contains (new Vector2 (targetXLoc, targetYLoc + 1))) 
			{
				tempTargetY += 1;
				currentActionPoints -= 1;
			}
			canMove = false;
		}
		else if (tempV == Vector2.left && canMove)
		{
			if (currentActionPoints > 0 && !locationsTargeted.Contains (new Vector2 (targetXLoc - 1, targetYLoc))) 
			{
				tempTargetX -= 1;
				currentActionPoints -= 1;
			}
			canMove = false;
		}

		if (tempTargetX < 0) 
		{
			tempTargetX = 0;
			currentActionPoints += 1;
		}
		else if (tempTargetX >= MapScript.GetXTileCount()) 
		{
			tempTargetX = MapScript.GetXTileCount() - 1;
			currentActionPoints += 1;
		}

		if (tempTargetY < 0) 
		{
			tempTargetY = 0;
			currentActionPoints += 1;
		}
		else if (tempTargetY >= MapScript.GetYTileCount()) 
		{
			tempTargetY = MapScript.GetYTileCount() - 1;
			currentActionPoints += 1;
		}

		// The opposing side is Friendly when this character is Enemy, and Enemy otherwise.
		CharacterScript.Affiliation tempA = CharacterScript.Affiliation.Enemy;
		if (currentAffiliation == CharacterScript.Affiliation.Enemy)
		{
			tempA = CharacterScript.Affiliation.Friendly;
		}
		// Tiles are stored row by row, so index = x + y * width; on a 10-wide map, (3,2) is index
		// 23. Entering an opposing tile reverts the target and refunds a point.
		if (MapScript.GetTiles ()[tempTargetX + (tempTargetY * MapScript.GetXTileCount())].GetCurrentAffiliation() == tempA) 
		{
			tempTargetX = targetXLoc;
			tempTargetY = targetYLoc;
			currentActionPoints += 1;
		}

		targetXLoc = tempTargetX;
		targetYLoc = tempTargetY;

		Vector2 v = new Vector2 (targetXLoc, targetYLoc);
		if (!locationsTargeted.Contains (v)) 
		{
			locationsTargeted.Add (v);
		}
	}
}
