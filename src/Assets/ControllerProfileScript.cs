/*
 * Turns keyboard keys and a gamepad into one grid direction and a set of one-frame button presses
 * for the rest of the game. Each Update calls GetMovement. It tries the keyboard first and falls
 * back to the stick. Every path stores its result in lastDir, which other scripts read through
 * GetLastDirection. A direction is one of the four unit vectors or zero, and zero means no input.
 * The key and axis fields are serialized so they can be changed per profile in the Inspector, and
 * the defaults target joystick 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControllerProfileScript : MonoBehaviour 
{
#region Variables

	[Header ("ControllerAxis")]
	private float H;
	private float V;

	[Header ("Player")]
	private Rigidbody2D rigidBody;

	[Header ("CurrentKeys")]

	[SerializeField]
	private KeyCode currentKeyboardMoveLeftKey = KeyCode.A;
	[SerializeField]
	private KeyCode currentKeyboardMoveRightKey = KeyCode.D;
	[SerializeField]
	private KeyCode currentKeyboardMoveUpKey = KeyCode.W;
	[SerializeField]
	private KeyCode currentKeyboardMoveDownKey = KeyCode.S;

	[SerializeField]
	private KeyCode currentKeyboardStartKey = KeyCode.Plus;
	[SerializeField]
	private KeyCode currentKeyboardSelectKey = KeyCode.Minus;

	[SerializeField]
	private KeyCode currentKeyboardNextKey = KeyCode.N;
	[SerializeField]
	private KeyCode currentKeyboardBackKey = KeyCode.B;

	[Header ("CurrentController")]

	[SerializeField]
	private string currentControllerMoveXAxis = "Horizontal";
	[SerializeField]
	private string currentControllerMoveYAxis = "Vertical";

	[SerializeField]
	private KeyCode currentControllerStartButton = KeyCode.Joystick1Button7;
	[SerializeField]
	private KeyCode currentControllerSelectButton = KeyCode.Joystick1Button6;

	[SerializeField]
	private KeyCode currentControllerNextButton = KeyCode.Joystick1Button0;
	[SerializeField]
	private KeyCode currentControllerBackButton = KeyCode.Joystick1Button1;
		
	[Header ("Tolerance")]
	[SerializeField]
	private float buttonTol = .01f;
	[SerializeField]
	private float stickTol = .66f;

	[Header ("Movement")]
	private Vector3 lastPosition = Vector3.zero;

	/// <summary>
	/// Shared result of MovementKeyboard and MovementControllers, handed out by GetLastDirection.
	/// </summary>
	private Vector2 lastDir = Vector2.zero;
#endregion 

#region Start/Update
	void Start () 
	{
		rigidBody = gameObject.GetComponent<Rigidbody2D> ();
	}

	void Update ()
	{
		// The return value is thrown away; the call runs so that lastDir is refreshed every frame.
		GetMovement ();

	}

	void FixedUpdate()
	{
	}
#endregion

	public Vector2 MovementControllers()
	{
		// The stronger axis picks the direction. For example, H=0.8 and V=-0.3 gives right. H=0.4
		// and V=0.1 picks the horizontal branch, but neither test passes, so lastDir keeps its
		// previous value. Only equal magnitudes, such as a resting stick at (0,0), reset it to
		// zero.
		if (this.IsControllerMoveAxisSet ()) 
		{
			H = Input.GetAxis (currentControllerMoveXAxis);
			V = Input.GetAxis (currentControllerMoveYAxis);
			if (Mathf.Abs (H) > Mathf.Abs (V))
			{
				if (H > this.stickTol) {
					lastDir = Vector2.right;
				} else if (H < -this.stickTol) {
					lastDir = Vector2.left;
				}
			}
			else if (Mathf.Abs (V) > Mathf.Abs (H)) 
			{
				if (V > this.stickTol) {
					lastDir = Vector2.up;
				} else if (V < -this.stickTol) {
					lastDir = Vector2.down;
				}
			} 
			else
			{
				lastDir = Vector2.zero;
			}

		}
		else
		{
			// If the axis names are not configured, the stick reports no direction.
			lastDir = Vector2.zero;
		}
		return lastDir;
	}

	//Method for checking if the movement axis are set up properly
	public bool IsControllerMoveAxisSet()
	{
		return (!string.IsNullOrEmpty (currentControllerMoveYAxis) && !string.IsNullOrEmpty (currentControllerMoveXAxis)); 
	}

	//method for controlling both the selected Keyboard key press
	private Vector2 MovementKeyboard()
	{
		// GetKeyDown is true only on the frame a key goes down, so holding a key yields a single
		// step rather than a repeat.
		Vector2 temp = Vector2.zero;
		if (IsKeyboardMovementSet())
		{
			int buttonsPressed = 0;
			if (Input.GetKeyDown (currentKeyboardMoveLeftKey))
			{
				temp = Vector2.left;
				buttonsPressed += 1;

			} 
			if (Input.GetKeyDown (currentKeyboardMoveRightKey))
			{
				temp = Vector2.right;
				buttonsPressed += 1;

			} 
			if (Input.GetKeyDown (currentKeyboardMoveUpKey)) 
			{
				temp = Vector2.up;
				buttonsPressed += 1;
			} 
			if (Input.GetKeyDown (currentKeyboardMoveDownKey)) 
			{
				temp = Vector2.down;
				buttonsPressed += 1;

			}

			// Exactly one newly pressed key is needed; pressing A and W on the same frame gives
			// buttonsPressed 2 and falls through to zero.
			if (buttonsPressed == 1) {
				lastDir = temp;
				return lastDir;
			}
		}
		return lastDir = Vector2.zero;
	}

	//checks it the selected keyboard moves are set properly
	public bool IsKeyboardMovementSet()
	{
		// All four movement keys must be bound to something other than KeyCode.None.
		return (currentKeyboardMoveDownKey != KeyCode.None && currentKeyboardMoveUpKey != KeyCode.None) && (currentKeyboardMoveRightKey != KeyCode.None && currentKeyboardMoveLeftKey != KeyCode.None);
	}

	public Vector2 GetLastDirection()
	{
		return lastDir;
	}

	public Vector2 GetMovement()
	{
		// The keyboard wins when it reports a step. Calling MovementKeyboard twice gives the same
		// answer because GetKeyDown does not change within a frame. A zero keyboard result also
		// zeroes lastDir before the stick is read, and MovementControllers then overwrites it.
		Vector2 temp = Vector2.zero;
		if (IsKeyboardMovementSet())
		{
			if (MovementKeyboard () != Vector2.zero) {
				temp = MovementKeyboard ();
			}
		}
		return temp != Vector2.zero ? temp : MovementControllers ();
	}
	

	public bool IsStartButtonPushed()
	{
		// Each button check is true only on the frame either its controller button or its keyboard
		// key goes down.
		return Input.GetKeyDown (currentControllerStartButton)
		|| Input.GetKeyDown(currentKeyboardStartKey);
	}
	public bool IsSelectButtonPushed()
	{
		return Input.GetKeyDown (currentControllerSelectButton)
			|| Input.GetKeyDown(currentKeyboardSelectKey);
	}

	public bool IsNextButtonPushed()
	{
		return Input.GetKeyDown (currentControllerNextButton)
			|| Input.GetKeyDown(currentKeyboardNextKey);
	}

	public bool IsBackButtonPushed()
	{
		return Input.GetKeyDown (currentControllerBackButton) 
			|| Input.GetKeyDown(currentKeyboardBackKey);
	}

	public bool IsTryingToMove()
	{
		// With axes configured, only the stick is tested, and either axis past stickTol counts;
		// (0.1, -0.7) returns true. The keyboard is consulted only when the axis names are empty,
		// and that path also rewrites lastDir.
		if (IsControllerMoveAxisSet())
		{
			H = Input.GetAxis (currentControllerMoveXAxis);
			V = Input.GetAxis (currentControllerMoveYAxis);
			return (Mathf.Abs (H) > stickTol
			|| Mathf.Abs (V) > stickTol);
		} 
		else 
		{
			if (IsKeyboardMovementSet())
			{
				if (MovementKeyboard () != Vector2.zero) {
					return true;
				}
			}
			return false;
		}
	}


}
