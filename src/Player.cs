/*
 * Drives the player character: health that drains over time and changes on trigger contact, F and
 * E interactions, animator parameters, and turning toward camera-relative input. Update reads
 * input each frame, queues key presses and turns the body. FixedUpdate hands the queued presses to
 * the following physics step, where OnTriggerStay matches the touched object by name to damage,
 * heal, unlock doors, switch a light or finish the level. OnTriggerEnter changes scenes, writing
 * the water height to PlayerPrefs before some loads. isGameOver comes from empty health, touching
 * water, or a sword kill five seconds later, and hides the bar drawn in OnGUI.
 */
using UnityEngine;
using System.Collections;
public class Player : MonoBehaviour
{
	public Animator animator;
	public GUISkin HealthBarSkin;
	/// <summary>
	/// Starts at 300 and loses 4 per second in Update, so with no healing it empties after 75
	/// seconds; OnGUI draws the bar healthBar/2 pixels wide.
	/// </summary>
	public float healthBar = 300;

	public bool isWinner;
	public bool isGameOver;
	public bool isGetFood;
	public bool getFoodIsDone;
	public bool isGetApple;
	public bool getAppleIsDone;
	public GameObject lockDoor;
	public bool isGetApple2;
	public bool getAppleIsDone2;
	public GameObject lockDoor2;
	public bool isGetApple3;
	public bool getAppleIsDone3;
	public GameObject lockDoor3;
	public bool isGetApple4;
	public bool getAppleIsDone4;
	public GameObject lockDoor4;
	public bool isGetApple5;
	public bool getAppleIsDone5;
	public GameObject lockDoor5;
	public bool isGetApple6;
	public bool getAppleIsDone6;
	public GameObject lockDoor6;
	public bool isGetApple7;
	public bool getAppleIsDone7;
	public GameObject lockDoor7;
	public bool isGetApple8;
	public bool getAppleIsDone8;
	public GameObject lockDoor8;
	public bool isGetLight1;
	public bool getLightIsDone1;
	public GameObject lightOP_CL1;
	public GameObject LightModel1;
	public bool isGetRadio;
	public bool getRadioIsDone;
	public GameObject RadioFinish;
	public bool Death;
	public enum Warrior{Knight};
	public Warrior warrior;
	/// <summary>
	/// Its y position is the water level written to PlayerPrefs under WaterLevel when leaving
	/// through doorgotoroom or gotoscene.
	/// </summary>
	public GameObject waterSave;
	public float currentWater;
	private float rotationSpeed = 30f;
	private Vector3 inputVec;
	private Vector3 targetDirection;
	// F and E pressed since the last physics step, and in that step.
	private bool pickupPressed;
	private bool openPressed;
	private bool pickupThisStep;
	private bool openThisStep;
	public Water_Danger water;

	public bool gamePause;

	/// <summary>
	/// Time.timeScale is global and carries over LoadLevel, so a scene loaded while time was frozen
	/// would otherwise start frozen.
	/// </summary>
	void Start (){
	
		Time.timeScale = 1; // make sure time is 1
	}

	void Update()
	{
		// Time.deltaTime is scaled, so the drain stops while timeScale is 0.
		healthBar -= Time.deltaTime * 4;
		
		// Runs every frame once health is empty, rewriting the PlayerPrefs flag each time; this
		// path neither sets Death nor plays the death animation.
		if (healthBar <= 0)
		{
			isGameOver = true;
			PlayerPrefs.SetInt("isGameOver", 1);
		}

		if(Input.GetKeyDown("f"))
		{
			Debug.Log("YESSSSSSS");
			// Held until the next FixedUpdate passes it to OnTriggerStay; PickupFlase clears the
			// animator flag one second later through Invoke.
			pickupPressed = true;
			animator.SetBool("Pickup", true) ;
			Invoke("PickupFlase", 1);
		}
		if(Input.GetKeyDown("e"))
		{
			Debug.Log("OhYESSSSSSS");
			openPressed = true;
			animator.SetBool("Open", true);
			Invoke("OpenFlase", 1);

		}

		float x = Input.GetAxisRaw("Horizontal");
		// Holding up gives vertical 1, so z is -1 and inputVec becomes (-1, 0, 0); inputVec is
		// only tested against zero when rotating.
		float z = -Input.GetAxisRaw("Vertical");
		
		inputVec = new Vector3(z, 0, x);
		
		animator.SetFloat("Input X", x); // set Blend between 0 and 1 for animation
		// Negating z again sends the raw vertical axis, so holding up passes 1.
		animator.SetFloat("Input Z", -z);
		if (z != 0 ||  x != 0) // if player is moving, play moving animation
		{
			animator.SetBool("IsWalking", true);
		}
		else
		{
			animator.SetBool("IsWalking", false);
		}
		
		UpdateMovement();
	}
	// Steps need not fall in the frame of a press, so each takes the presses since the last.
	void FixedUpdate()
	{
		// Unity calls FixedUpdate before the step's trigger callbacks, so OnTriggerStay in that
		// step sees these values; clearing the pending flags makes each press act for one step
		// only.
		pickupThisStep = pickupPressed;
		openThisStep = openPressed;
		pickupPressed = openPressed = false;
	}
	public IEnumerator COStunPause(float pauseTime)
	{
		yield return new WaitForSeconds(pauseTime);

	}
	public void PickupFlase()
	{
		animator.SetBool("Pickup", false);
	}
	public void OpenFlase()
	{
		animator.SetBool("Open", false);
	}
	void GetCameraRelativeMovement()
	{
		Transform cameraTransform  = Camera.main.transform;
		
		// Forward vector relative to the camera along the x-z plane	
		Vector3 forward = cameraTransform.TransformDirection(Vector3.forward);
		// Flattening before normalizing keeps a tilted camera's forward at unit length on the
		// ground plane.
		forward.y = 0;
		forward = forward.normalized;
		
		// Right vector relative to the camera always orthogonal to the forward vector
		Vector3 right = new Vector3(forward.z, 0f, -forward.x);
		
		// Example: camera forward (0,0,1) gives right (1,0,0); holding up and right gives
		// targetDirection (1,0,1), which LookRotation uses only for its direction.
		float v = Input.GetAxisRaw("Vertical");
		float h = Input.GetAxisRaw("Horizontal");
		// Target direction relative to the camera
		targetDirection = h * right + v * forward;
	}

	// Rotate toward the target giving it a nice curve.
	void RotateTowardMovementDirection()
	{
		if (inputVec != Vector3.zero)
		{
			// Each frame covers deltaTime*30 of the remaining angle, half of it at 60 fps; above
			// 1/30 s per frame the fraction exceeds 1, Slerp clamps it, and the body snaps to the
			// target.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetDirection), Time.deltaTime * rotationSpeed);
		}
	}
	
	void UpdateMovement()
	{
		GetCameraRelativeMovement();
		// Rotate toward movement direction
		RotateTowardMovementDirection();
	}
	void OnTriggerEnter(Collider theCollision)
	{
		// Triggers are told apart by exact GameObject name, so an object named differently, such
		// as an instantiated copy ending in (Clone), matches none of these branches.
		if (theCollision.gameObject.name == "Water")
		{
			
			isGameOver = true;
			PlayerPrefs.SetInt("isGameOver", 1);
			
		}
		if(theCollision.gameObject.name == "doorgotoroom")
		{
			
			Debug.Log("XXXXX" + waterSave.transform.position.y);
			// Stored before the load so the value persists past the scene change; the
			// doorgotochallenge branch below stores nothing.
			PlayerPrefs.SetFloat("WaterLevel", waterSave.transform.position.y);
			currentWater = waterSave.transform.position.y;
			Application.LoadLevel("testroom");

		}
		if(theCollision.gameObject.name == "gotoscene")
		{
		
			PlayerPrefs.SetFloat("WaterLevel", waterSave.transform.position.y);
			currentWater = waterSave.transform.position.y;
			Application.LoadLevel("game");
		}

		if(theCollision.gameObject.name == "doorgotochallenge")
		{
			Debug.Log("XXXXX" + waterSave.transform.position.y);
			Application.LoadLevel("ChallengeScene");
		}
		
	}
	void OnTriggerStay(Collider theCollision)
	{
		// OnTriggerStay fires every physics step while overlapping, so the sword costs 2 per step,
		// 100 per second at a 0.02 s step.
		if (theCollision.gameObject.name == "EnemySword")
		{
			healthBar -= 2;
			if (healthBar <= 0)
			{
				healthBar = 0;
				// Only the first step at zero health fires the trigger and starts WaitDeath.
				if (!Death)
				{
					Death = true;
					animator.SetTrigger("Death");
					StartCoroutine(WaitDeath());
				}
			}
		}
		if (theCollision.gameObject.name == "Item")
		{
			// Also applied each step of contact, with no upper limit, so health and bar width keep
			// rising while inside.
			healthBar += 10;
		}

		//food
		if(theCollision.gameObject.name == "Food")
		{

			Debug.Log("Food");
			isGetFood = true;
			Debug.Log(isGetFood);
			// True only in the physics step after an F press, so merely standing in the trigger
			// just sets isGetFood.
			if(pickupThisStep)
			{
				Debug.Log("GetFood");
				animator.SetBool("Pickup", true) ;
				getFoodIsDone = true;
				if(getFoodIsDone)

				{
					
					Destroy (theCollision.gameObject);
					animator.SetBool("Pickup", false) ;

					healthBar += 25;
				}
			}

		}


		if(theCollision.gameObject.name == "Key1")
		{
			
			Debug.Log("Apple");
			isGetApple = true;
			Debug.Log(isGetApple);
			// Taking key N destroys both the key and lockDoorN; its Done flag is set and cleared
			// within this call, so it is never true between steps.
			if(pickupThisStep)
			{
				
				Debug.Log("GetApple");

					getAppleIsDone = true;
				if(getAppleIsDone)
								
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor);
					getAppleIsDone = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "Key2")
		{
			
			isGetApple2 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone2 = true;
				if(getAppleIsDone2)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor2);
					getAppleIsDone2 = false;
				}
			}
			
		}


		if(theCollision.gameObject.name == "Key3")
		{
			
			isGetApple3 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone3 = true;
				if(getAppleIsDone3)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor3);
					getAppleIsDone3 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "Key4")
		{
			
			isGetApple4 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone4 = true;
				if(getAppleIsDone4)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor4);
					getAppleIsDone4 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "Key5")
		{
			
			isGetApple5 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone5 = true;
				if(getAppleIsDone5)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor5);
					getAppleIsDone5 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "Key6")
		{
			
			isGetApple6 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone6 = true;
				if(getAppleIsDone6)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor6);
					getAppleIsDone6 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "Key7")
		{
			
			isGetApple7 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone7 = true;
				if(getAppleIsDone7)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor7);
					getAppleIsDone7 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "Key8")
		{
			
			isGetApple8 = true;
			if(pickupThisStep)
			{
				
				getAppleIsDone8 = true;
				if(getAppleIsDone8)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lockDoor8);
					getAppleIsDone8 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "lightOP")
		{
			
			isGetLight1 = true;
			// Uses the E press instead of F; LightModel1 is switched on after the trigger object
			// and lightOP_CL1 are destroyed.
			if(openThisStep)
			{
				
				getLightIsDone1 = true;
				if(getLightIsDone1)
					
				{
					
					Destroy (theCollision.gameObject);
					Destroy (lightOP_CL1);
					
					LightModel1.SetActive(true);
					getLightIsDone1 = false;
				}
			}
			
		}

		if(theCollision.gameObject.name == "FinishRadio")
		{
			
			isGetRadio = true;
			if(openThisStep)
			{
				
				getRadioIsDone = true;
				if(getRadioIsDone)
					
				{

					// Sets this component's flag and pauses the water before EndScene loads;
					// Time.timeScale is left unchanged here.
					gamePause = true;
					water.waterPause();

					Application.LoadLevel ("EndScene");

				}
			}
			
		}



	}
	IEnumerator WaitDeath()
	{
		// WaitForSeconds counts scaled time, so freezing timeScale delays the game-over flag.
		yield return new WaitForSeconds(5);
		isGameOver = true;
		

	}
	void OnGUI()
	{
		
	
			
			if (!isGameOver) // WHEN THE GAME ENDS, STOP DRAWING HEALTH
			{
				
				
				// TO SET UP HEALTH: 
				GUI.skin = HealthBarSkin;
				// The x position works out to 35 for any screen width; both labels have empty text
				// and show only the skin's styling.
				GUI.Label(new Rect((Screen.width - (Screen.width - 35)), 32, Screen.width / 6, Screen.height / 6), string.Empty);
				GUI.Label(new Rect(Screen.width / 2, Screen.height / 2 - 25, 100, 50), string.Empty);
				GUI.backgroundColor = Color.yellow;
				// A yellow button whose width is healthBar/2, so 300 health gives 150 pixels; its
				// click result is discarded.
				GUI.Button(new Rect(Screen.width - (Screen.width - 120), 55, healthBar / 2, 20), string.Empty);
				
				
				
			}
			
			
		
		
	}
	
}
