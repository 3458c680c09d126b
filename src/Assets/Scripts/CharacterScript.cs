/*
 * Base class for every grid character, holding its turn state: action points with a saved copy for
 * rollback, health, defend and dodge points, current and target cells, and the cells it is
 * targeting. The manager calls StartGame once, StartTurn at the start of each turn and
 * HandleActions every frame of that turn. HandleActions dispatches on the current action to
 * virtual hooks that are empty here, so subclasses supply the behaviour and step the action with
 * NextAction. TakeDamage applies defend and dodge to each hit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterScript : MonoBehaviour //This script handles general function for the friendly, neutral, and enemy classes.
{
    public enum Action
    {
        Move,
        Attack,
        Defend,
        Dodge,
        Infect,
        PickAction,
        Wait
        /*if you add some new action be sure to change the next action code below to what you want new code in its stead */
    }
    public enum Affiliation
    {
        Friendly,
        Neutral,
        Enemy
    }

    /// <summary>
    /// ResetActionPoints restores this amount at the start of every game and every turn.
    /// </summary>
    protected const int maxActionPoints = 3;

    protected const int maxHealth = 10;

    /// <summary>
    /// These are fractions of maxHealth, compared with GetHealthPercentage: with 10 health, 2 is at
    /// or below the critical share and 5 is at or below the weak share.
    /// </summary>
    protected const float critalhealthPercent = .25f;
    protected const float weakhealthPercent = .5f;

    [SerializeField] protected int currentActionPoints = maxActionPoints;
    /// <summary>
    /// Holds the points saved before the current step, so SetActionPointsToLast can undo what that
    /// step spent.
    /// </summary>
    [SerializeField] protected int lastActionPoints = maxActionPoints;
    [SerializeField] protected bool isInfected = false;
    
    [SerializeField] protected int currentHealth = maxHealth;
    [SerializeField] protected int damage = 5;

    [SerializeField] protected int currentDefendPoints = 0;
    [SerializeField] protected int currentDodgePoints = 0;

    [SerializeField] protected int currentXLoc = 0;
    [SerializeField] protected int currentYLoc = 0;
    [SerializeField] protected int targetXLoc = 0;
    [SerializeField] protected int targetYLoc = 0;

    /// <summary>
    /// The manager highlights these cells while this character acts; GetLocationsTargeted returns
    /// this list itself, so changes to it show up here.
    /// </summary>
    [SerializeField] public List<Vector2> locationsTargeted = new List<Vector2>();

    [SerializeField] protected GameObject targeter;
    [SerializeField] protected Text healthText;

    [SerializeField] protected string characterName = "NAME";

    [SerializeField] protected Vector2 directionFacing = Vector2.right;

    [SerializeField] protected Action currentAction = Action.Wait;
    [SerializeField] protected Affiliation currentAffiliation = Affiliation.Neutral;

    protected virtual void Start()
    {

    }

    protected virtual void Update()
    {

    }

    /// <summary>
    /// The manager calls this every frame of this character's turn; Wait returns before any hook
    /// runs.
    /// </summary>
    public virtual void HandleActions()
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
        //The code for dodge and infect is in the child class.
    }

    public virtual void SetHealthText()
    {
        healthText.text = "HP " + currentHealth.ToString();
    }

    public virtual void SetIsInfected()
    {
        isInfected = true;
    }

    public virtual void ResetActionPoints()
    {
        currentActionPoints = maxActionPoints;
        lastActionPoints = maxActionPoints;
    }

    /// <summary>
    /// Rolls points back to the saved value: with 3 saved and 1 left after a step, this returns to
    /// 3.
    /// </summary>
    public virtual void SetActionPointsToLast()
    {
        currentActionPoints = lastActionPoints;
    }

    /// <summary>
    /// The casts truncate, so (2.7, 1.2) is stored as cell (2, 1).
    /// </summary>
    public virtual void SetCurrentLocation(Vector2 loc)
    {
        currentXLoc = (int)loc.x;
        currentYLoc = (int)loc.y;
    }

    /// <summary>
    /// This is the same reset as StartTurn, except the action ends in Wait instead of Move, so
    /// nothing acts until the manager picks a character.
    /// </summary>
    public virtual void StartGame()
    {
        ResetActionPoints();
        currentAction = Action.Wait;
        currentDefendPoints = 0;
        currentDodgePoints = 0;
        targetXLoc = currentXLoc;
        targetYLoc = currentYLoc;
    }

    public virtual void StartTurn()
    {
        ResetActionPoints();
        currentAction = Action.Move;
        currentDefendPoints = 0;
        currentDodgePoints = 0;
        targetXLoc = currentXLoc;
        targetYLoc = currentYLoc;
    }

    /// <summary>
    /// The base order is Wait, Move, Attack and back to Wait. Defend and Dodge both lead to Infect,
    /// which leads to Wait, and PickAction is left unchanged.
    /// </summary>
    public virtual void NextAction()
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
            currentAction = Action.Wait;
        }
        else if (currentAction == Action.Defend)
        {
            currentAction = Action.Infect;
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

    public virtual void SetCurrentAction(Action newAct)
    {
        currentAction = newAct;
    }

    /// <summary>
    /// Defend points are subtracted first. If that leaves a negative value, the hit becomes zero
    /// and no dodge is tried.
    /// </summary>
    public void TakeDamage(int dam)
    {
        dam = dam - currentDefendPoints;

        // The int overload of Random.Range gives a whole number from 0 to 99, drawn on every call
        // even when it is not used.
        float rand = Random.Range(0, 100);
        Debug.Log("R% " + rand);

        if (dam < 0)
        {
            dam = 0;
        }
        else if(currentDodgePoints == 1)
        {
            // A dodge cancels the whole remaining hit. With dam 5, defend 2 and 3 dodge points,
            // the hit is 3; a roll of 40 cuts it to 0, while a roll of 60 leaves 3.
            if(rand <= 25f)
            {
                dam = 0;
                Debug.Log("L1 Dodge");
            }
        }
        else if (currentDodgePoints == 2)
        {
            if (rand <= 33f)
            {
                dam = 0;
                Debug.Log("L2 Dodge");
            }
        }
        else if (currentDodgePoints == 3)
        {
            if (rand <= 50f)
            {
                dam = 0;
                Debug.Log("L3 Dodge");
            }
        }


        // Health is not clamped, so it can drop below zero; the manager treats zero or less as
        // dead.
        currentHealth -= dam;
    }

    public float GetHealthPercentage()
    {
        // The cast comes before the division, so 3 health gives 0.3 rather than the integer result
        // 0.
        return (float)currentHealth / maxHealth;
    }

    public virtual string GetCharacterName()
    {
        return characterName;
    }

    public virtual Action GetCurrentAction()
    {
        return currentAction;
    }

    public virtual Affiliation GetCurrentAffiliation()
    {
        return currentAffiliation;
    }

    public virtual GameObject GetTargeterObject()
    {
        return targeter;
    }

    public virtual int GetCurrentActionPoints()
    {
        return currentActionPoints;
    }

    public virtual int GetMaxActionPoints()
    {
        return maxActionPoints;
    }

    public virtual int GetCurrentHealth()
    {
        return currentHealth;
    }

    public virtual int GetMaxHealth()
    {
        return maxHealth;
    }

    public virtual int GetDefendPoints()
    {
        return currentDefendPoints;
    }

    public virtual int GetDodgePoints()
    {
        return currentDodgePoints;
    }

    public virtual bool GetIsInfected()
    {
        return isInfected;
    }

    /// <summary>
    /// Builds a new Vector2 from the stored ints, so changing the result does not move the
    /// character.
    /// </summary>
    public virtual Vector2 GetCurrentLocation()
    {
        return new Vector2(currentXLoc, currentYLoc);
    }

    public virtual Vector2 GetTargetLocation()
    {
        return new Vector2(targetXLoc, targetYLoc);
    }

    public virtual List<Vector2> GetLocationsTargeted()
    {
        return locationsTargeted;
    }
    

    protected virtual void Infect()
    {
        //Here to be overridden by child classes.
    }

    protected virtual void InfectTargeter()
    {
        //Here to be overridden by child classes
    }

    protected virtual void Dodge()
    {
        //Here to be overridden by child classes.
    }

    protected virtual void ChargeDodgePoints()
    {
        //Here to be overridden by child classes.
    }

    protected virtual void Defend()
    {
        //Here to be overridden by child classes.
    }

    protected virtual void ChargeDefencePoints()
    {
        //Here to be overridden by child classes
    }

    protected virtual void Attack()
    {
        //Here to be overridden by child classes
    }

    protected virtual void AttackTargeter()
    {
        //Here to be overridden by child classes
    }

    protected virtual void MovePlayer()
    {
        //Here to be overridden by child classes
    }

    protected virtual void FindMovementTargetSquare()
    {
        //Here to be overridden by child classes
    }
}
