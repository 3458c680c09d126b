using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Enemy AI. Each action is started once and carried out after a 2.5 second coroutine, which also
/// moves on to the next action.
/// </summary>
public class EnemyControllerScript : CharacterScript
{
    List<CharacterScript> friendlyTargets = new List<CharacterScript>();
    /// <summary>
    /// HandlePriority rewrites this every frame. A lower index means a higher priority. The charge
    /// methods read only the order of Dodge and Defend.
    /// </summary>
    [SerializeField] public Action[] priorityAction = new Action[4];
    [SerializeField] public Action actionToTake = Action.Wait;

    /// <summary>
    /// HandleActions runs every frame. This flag keeps a second coroutine from starting before the
    /// first finishes.
    /// </summary>
    bool inCorutine = false;

    /// <summary>
    /// Set when the attack is chosen and applied to the player only after the coroutine delay.
    /// </summary>
    int tempDamage = 0;

    protected override void Update()
    {
        SetHealthText();
        HandlePriority();
    }

    void ActionPicker() //This is the code that does the enemy targeting. This is the ai!
    {
        // The movement and attack targeters only act when this is Attack.
        actionToTake = Action.Attack;
    }

    int GetPriorityActionIndexValue(Action act)
    {
        for (int i = 0; i < priorityAction.Length; i++)
        {
            if (priorityAction[i] == act)
            {
                return i;
            }
        }

        Debug.Log("INDEX VALUE NOT FOUND");
        // A missing action reports index 0, the same as the first slot.
        return 0;
    }

    /// <summary>
    /// Health above 25% puts Dodge ahead of Defend. At 25% or below, Attack leads and Defend ranks
    /// above Dodge. With 10 max health, 3 health (0.3) dodges and 2 (0.2) defends.
    /// </summary>
    void HandlePriority() //This is the code that determens the priority to attack. Feel free to change this to what ever you'd like.
    {
        if (GetHealthPercentage() > critalhealthPercent)
        {
            priorityAction[0] = Action.Dodge;
            priorityAction[1] = Action.Move;
            priorityAction[2] = Action.Defend;
            priorityAction[3] = Action.Attack;
        }
        else if (GetHealthPercentage() > weakhealthPercent)
        {
            priorityAction[0] = Action.Move;
            priorityAction[1] = Action.Defend;
            priorityAction[2] = Action.Attack;
            priorityAction[3] = Action.Dodge;
        }
        else
        {
            priorityAction[0] = Action.Attack;
            priorityAction[1] = Action.Move;
            priorityAction[2] = Action.Defend;
            priorityAction[3] = Action.Dodge;
        }
    }

    IEnumerator GoToNextActionAndWait(Action actionWaitingOn) //This is the co-routine that enables the enemies actions to take all place at once. (So they dont do the diagonal moment.
    {
        inCorutine = true;
        yield return new WaitForSeconds(2.5f);

        // Cleared before the result is applied, so the highlights of the finished action do not
        // carry into the next one.
        locationsTargeted.Clear();

        if (actionWaitingOn == Action.Move)
        {
            // The move is committed only here, after the delay, so the character jumps to the
            // target in one step.
            currentXLoc = targetXLoc;
            currentYLoc = targetYLoc;
        }
        else if (actionWaitingOn == Action.Attack)
        {
            targetXLoc = currentXLoc;
            targetYLoc = currentYLoc;
            // Uses the tempDamage stored when the attack began.
            MapScript.GetPlayer().TakeDamage(tempDamage);
        }
        else if (actionWaitingOn == Action.Defend)
        {
            //Nothing here to happen on coroutine.
        }
        else if (actionWaitingOn == Action.Dodge)
        {
            //Nothing here to happen on coroutine
        }
        else if (actionWaitingOn == Action.Wait)
        {
            //Nothing here to happen on coroutine.
        }
        // The action changes in the same step that clears the flag, so the next frame's
        // HandleActions starts the following action.
        NextAction();
        inCorutine = false;
    }

    public override void StartTurn()
    {
        ResetActionPoints();
        // ActionPicker runs before the turn opens, so actionToTake is set for the movement and
        // attack targeters.
        ActionPicker();
        currentAction = Action.Move;
        currentDefendPoints = 0;
        currentDodgePoints = 0;
        targetXLoc = currentXLoc;
        targetYLoc = currentYLoc;
    }

    public override void HandleActions() //New code that also accounts for enemies abilities.
    {
        if (currentAction == Action.Wait)
        {
            return;
        }
        else if (currentAction == Action.Move)
        {
            MovePlayer();
        }
        else if (currentAction == Action.Attack)
        {
            Attack();
        }
        else if (currentAction == Action.Defend)
        {
            Defend();
        }
        else if (currentAction == Action.Dodge)
        {
            Dodge();
        }
        //The code for infect is left out not used for anything.
    }

    /// <summary>
    /// Enemy chain is Move, Attack, Defend, Dodge, Wait. Infect and PickAction are left unchanged.
    /// </summary>
    public override void NextAction() //This is new code that works for all abilities.
    {
        // The snapshot is taken before every change, so SetActionPointsToLast rolls back only to
        // the start of the current action.
        lastActionPoints = currentActionPoints;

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
            currentAction = Action.Wait;
        }
    }

    protected override void Infect()
    {
       //This is here to be used.
    }

    protected override void InfectTargeter()
    {
        //This is here to be used.
    }

    protected override void Dodge()
    {
        if (!inCorutine) //If the corutine to change everything is already in progress do not do it again.
        {
            ChargeDodgePoints();
            StartCoroutine(GoToNextActionAndWait(Action.Dodge));
            lastActionPoints = currentActionPoints;
        }
    }

    protected override void ChargeDodgePoints()
    {
        // Only one of Dodge and Defend gets the remaining points, whichever ranks higher in
        // priorityAction. Three points left give 3 dodge points, a 50% dodge.
        if(GetPriorityActionIndexValue(Action.Dodge) < GetPriorityActionIndexValue(Action.Defend))
        {
            currentDodgePoints = currentActionPoints;
            currentActionPoints = 0;
            SoundPlayerScript.PlayValChangeSound();
        }
    }

    protected override void Defend()
    {
        if (!inCorutine) //If the corutine to change everything is already in progress do not do it again.
        {
            ChargeDefencePoints();
            StartCoroutine(GoToNextActionAndWait(Action.Defend));
            lastActionPoints = currentActionPoints;
        }
    }

    protected override void ChargeDefencePoints()
    {
        if(GetPriorityActionIndexValue(Action.Defend) < GetPriorityActionIndexValue(Action.Dodge))
        { 
            currentDefendPoints = currentActionPoints;
            currentActionPoints = 0;
            SoundPlayerScript.PlayValChangeSound();
        }
    }

    protected override void Attack()
    {
        if (!inCorutine) //If the corutine to change everything is already in progress do not do it again.
        {
            // Reset so that an attack out of reach or without points applies 0 damage.
            tempDamage = 0;
            if (currentActionPoints > 0)
            {
                AttackTargeter(); //adjusts attack square target
            }

            lastActionPoints = currentActionPoints;
            StartCoroutine(GoToNextActionAndWait(Action.Attack)); //starts corutine for it to carry out its actions.
        }
    }

    /// <summary>
    /// Only reaches a player in the same row at a smaller x, no further away than the points left.
    /// Damage drops by one per cell past the first: with damage 5, a player 2 cells off takes 4.
    /// The distance is also taken from the points.
    /// </summary>
    protected override void AttackTargeter()
    {
        int playerXPos = (int)MapScript.GetPlayer().GetCurrentLocation().x;
        int playerYPos = (int)MapScript.GetPlayer().GetCurrentLocation().y;

        if (actionToTake == Action.Attack)
        {
            if (playerYPos == currentYLoc && currentXLoc > playerXPos &&                                                       /*Attacks player max range from below in a row.*/
               Mathf.Abs(playerXPos - currentXLoc) <= currentActionPoints)
            {                                
                // Targets every cell from the player's x up to the enemy's own, inclusive.
                for (int i = 0; (i + playerXPos) <= currentXLoc; i++)
                {          
                    locationsTargeted.Add(new Vector2(playerXPos + i, currentYLoc));
                }
                if(Mathf.Abs(currentXLoc - playerXPos) <= currentActionPoints && currentActionPoints > 0)
                {
                    tempDamage = damage - (Mathf.Abs(currentXLoc - playerXPos) - 1);
                    SoundPlayerScript.PlayAttackSound();

                }
                else
                {
                    tempDamage = 0;
                    Debug.Log("Can't Attack 0 AP");
                }
                currentActionPoints -= Mathf.Abs(playerXPos - currentXLoc);
            }
            else
            {
                tempDamage = 0;
            }
        }
        else
        {
            tempDamage = 0;
        }
    }

    protected override void MovePlayer() //This is the new code for the move action. Enemies need to do this in a specific way compared to the player.
    {
        if (!inCorutine) //If the corutine to change everything is already in progress do not do it again.
        {
            FindMovementTargetSquare(); //This line will check for something and then overwrite the target square with another. (sometimes the same one so doesn't make a difference but keep it!)
            StartCoroutine(GoToNextActionAndWait(Action.Move));
            lastActionPoints = currentActionPoints;
        }
    }

    /// <summary>
    /// Starts from the current cell. A player in another row draws the enemy along its column to
    /// the player's row, however far. In the player's row it heads to column 2 when the player is
    /// at column 1 or less, and to column 3 when the player is at 2. Otherwise it keeps its column.
    /// </summary>
    protected override void FindMovementTargetSquare() //This is the move targeter code for the enemy.
    {
        int playerXLoc = (int)MapScript.GetPlayer().GetCurrentLocation().x;
        int playerYLoc = (int)MapScript.GetPlayer().GetCurrentLocation().y;

        targetXLoc = currentXLoc;
        targetYLoc = currentYLoc;
        int tempXMovTargetLoc = targetXLoc;
        int tempYMovTargetLoc = targetYLoc;

        if (actionToTake == Action.Attack)
        {
            int tempXMoveDistance = Mathf.Abs(tempXMovTargetLoc - currentXLoc);
            int tempYMoveDistance = Mathf.Abs(tempYMovTargetLoc - currentYLoc);

            if (playerYLoc != currentYLoc) //go Y
            {
                tempYMovTargetLoc = playerYLoc;
                tempYMoveDistance = Mathf.Abs(tempYMovTargetLoc - currentYLoc);

                int stepDirection = tempYMovTargetLoc - currentYLoc;
                if (stepDirection > 0)
                {
                    stepDirection = 1;
                }
                else
                {
                    stepDirection = -1;
                }

                for (int i = 0; i <= tempYMoveDistance; i++)
                {
                    locationsTargeted.Add(new Vector2(currentXLoc, currentYLoc + (i * stepDirection)));
                }
            }
            else if (tempYMoveDistance < 3) //if no player in line and less that 3 points away go X. 
            {
                // A player directly to the right (x + 1) leaves the enemy in place.
                if (playerXLoc != (currentXLoc + 1))
                {
                    if(playerXLoc <= 1)
                    {
                        tempXMovTargetLoc = 2;
                        tempXMoveDistance = Mathf.Abs(tempXMovTargetLoc - currentXLoc);
                    }
                    else if(playerXLoc == 2)
                    {
                        tempXMovTargetLoc = 3;
                        tempXMoveDistance = Mathf.Abs(tempXMovTargetLoc - currentXLoc);
                    }
                    
                    // With no change in x the distance is 0, so only the current cell is added
                    // whatever the sign.
                    int stepDirection = tempXMovTargetLoc - currentXLoc;
                    if (stepDirection > 0)
                    {
                        stepDirection = 1;
                    }
                    else
                    {
                        stepDirection = -1;
                    }

                    for (int i = 0; i <= tempXMoveDistance; i++)
                    {
                        locationsTargeted.Add(new Vector2(currentXLoc + (i * stepDirection), currentYLoc));
                    }
                }
            }

            int totalMoveDistance = tempXMoveDistance + tempYMoveDistance;
            // A move of 3 cells or more sets the points to 0 instead of subtracting. Moving from y
            // 5 to y 1 covers 4 cells and leaves 0.
            if (totalMoveDistance >= 3)
            {
                currentActionPoints = 0;
            }
            else
            {
                currentActionPoints -= totalMoveDistance;
            }

            // If another character stands on the destination, the enemy stays put and its points
            // go back to the snapshot.
            for (int i = 0; i < MapScript.GetCharacters().Count; i++)
            {
                if (MapScript.GetCharacters()[i] != this && MapScript.GetCharacters()[i].GetCurrentLocation() == new Vector2(tempXMovTargetLoc, tempYMovTargetLoc))
                {
                    tempXMovTargetLoc = currentXLoc;
                    tempYMovTargetLoc = currentYLoc;
                    SetActionPointsToLast();
                }
            }

            targetXLoc = tempXMovTargetLoc;
            targetYLoc = tempYMovTargetLoc;

            if (targetXLoc != currentXLoc || targetYLoc != currentYLoc)
            {
                SoundPlayerScript.PlayMoveSound();
            }
        }
    }
}
