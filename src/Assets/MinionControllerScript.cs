/*
 * Runs a computer-controlled minion on the grid map, using the turn framework inherited from
 * CharacterScript. NextAction advances the minion through a cycle of actions that depends on its
 * age, and HandleActions carries out the current one. In the shown code only moving does anything.
 * The move picks a random free neighbouring tile and commits it at once, without waiting for
 * input. It then advances the action, snapshots the action points and counts down toward maturity.
 */
using UnityEngine;
using System;
using System.Linq;

public class MinionControllerScript : CharacterScript 
{
	public enum AgeType {Baby, Adult}
	/// <summary>
	/// A minion starts as a Baby with turnsLeftToMature equal to turnsToMature (5), and MovePlayer
	/// lowers it by one per move.
	/// </summary>
	public const int turnsToMature = 5;
	public AgeType currentAge = AgeType.Baby;
	public int turnsLeftToMature = turnsToMature;

	public override void NextAction()
	{
		// A Baby alternates between Wait and Move. An Adult cycles Wait, Move, Attack, Defend and
		// back to Wait. Any action without a branch is left unchanged.
		if (currentAge == AgeType.Baby) 
		{
			if (currentAction == Action.Wait)
			{
				currentAction = Action.Move;
			}
			else if (currentAction == Action.Move)
			{
				currentAction = Action.Wait;
			}
		} 
		else if (currentAge == AgeType.Adult) 
		{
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
				currentAction = Action.Wait;
			}
			else if (currentAction == Action.Dodge)
			{
				currentAction = Action.Infect;
			}
		}
	}
		
	public override void HandleActions()
	{
		// Wait does nothing. For an Adult, Attack and Defend call this class's empty overrides.
		if (currentAge == AgeType.Baby) 
		{
			if (currentAction == Action.Wait)
			{
			}
			else if (currentAction == Action.Move)
			{
				MovePlayer ();
			}
		} 
		else if (currentAge == AgeType.Adult) 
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
		}
	}
	protected override void Infect ()
	{
		
	}

	protected override void InfectTargeter ()
	{
		
	}

	protected override void Defend ()
	{
		
	}

	protected override void ChargeDefencePoints ()
	{
		
	}

	protected override void Attack ()
	{
		
	}

	protected override void AttackTargeter ()
	{
		
	}

	protected override void MovePlayer ()
	{
		// The move is committed in the same call, and lastActionPoints is set to the points left
		// afterwards, which is the value SetActionPointsToLast goes back to on a retry.
		FindMovementTargetSquare ();
		currentXLoc = targetXLoc;
		currentYLoc = targetYLoc;
		NextAction ();
		lastActionPoints = currentActionPoints;
		locationsTargeted.Clear ();

		turnsLeftToMature--;
	}

	protected override void FindMovementTargetSquare ()
	{
		// The int overload of Random.Range excludes its maximum, so this gives 1 to 4; stored as a
		// float it still compares exactly with the whole numbers below.
		float randV = UnityEngine.Random.Range (1, 5);
		bool goodMove = false;
		int tempX = targetXLoc;
		int tempY = targetYLoc;
		while (!goodMove) 
		{
			// 1 steps to y-1, 2 to x+1, 3 to y+1 and 4 to x-1, each spending one action point. The
			// step starts from the target tile, not the current one.
			if (randV == 1)
			{
				tempY--;
				currentActionPoints--;
			}
			else if (randV == 2)
			{
				tempX++;
				currentActionPoints--;
			}
			else if (randV == 3)
			{
				tempY++;
				currentActionPoints--;
			}
			else if (randV == 4)
			{
				tempX--;
				currentActionPoints--;
			}

			// An off-map step is clamped back and its point refunded, and goodMove stays false so
			// the loop rerolls. For example, targetXLoc 0 with roll 4 gives tempX -1, then 0, and
			// the point comes back.
			if (tempX < 0)
			{
				tempX = 0;
				currentActionPoints++;
			}
			else if (tempX >= MapScript.GetXTileCount())
			{
				tempX = MapScript.GetXTileCount() - 1;
				currentActionPoints++;
			}
			else if (tempY < 0)
			{
				tempY = 0;
				currentActionPoints++;
			}
			else if (tempY >= MapScript.GetYTileCount())
			{
				tempY = MapScript.GetYTileCount() - 1;
				currentActionPoints++;
			}
			else 
			{
				// The tile is rejected if any other character's current location is in
				// locationsTargeted.
				locationsTargeted.Add (new Vector2 (tempX, tempY));
				bool enemy = false;
				for (int i = 0; i < MapScript.GetCharacters().Count; i++) 
				{
					if (locationsTargeted.Contains (MapScript.GetCharacters () [i].GetCurrentLocation ()) && MapScript.GetCharacters () [i] != this) 
					{
						enemy = true;
					}
				}
				if (!enemy)
				{
					goodMove = true;
				}
			}
			// A rejected try clears the path, rerolls the direction, restarts from the target tile
			// and calls SetActionPointsToLast before the next attempt.
			if (!goodMove) {
				locationsTargeted.Clear ();
				randV = UnityEngine.Random.Range (1, 5);
				tempX = targetXLoc;
				tempY = targetYLoc;
				SetActionPointsToLast ();
			}
		}
		targetXLoc = tempX;
		targetYLoc = tempY;
	}
}
