/*
 * Turns touches into movement, aiming, jumping and shooting for the object it sits on, and does
 * nothing unless setupScript.playMode is "mobile". Start reads the stored drag setting, finds the
 * setup and player scripts, and sizes and places the jump and shoot buttons using a scale taken
 * from screen width. Each Update sorts touches into a left movement finger and a right aim finger
 * and turns them into stick and look input. It then rotates the body and camera pivot, moves the
 * CharacterController, and passes jump and shoot on to CharacterMotor and playerScript.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class touchScript : MonoBehaviour
{
	public Transform cameraPivot;
	public float speed = 4.0F;
	public GUITexture jumpButton;
	public GUITexture shootButton;
	public GUITexture pauseButton;
	public int moveStickDiff = 100;
	public int minimumY = -20;
	public int maximumY = 20;
	public float defDrag = 70.0F;
	
	
	/// <summary>
	/// Look sensitivity read from PlayerPrefs key "touch"; Update divides by 135 minus this value,
	/// so a larger drag turns faster.
	/// </summary>
	public float drag;
	
	private float movementOriginX;
	private float movementOriginY;
	/// <summary>
	/// Finger IDs of the current aim (right half) and move (left half) touches; a released finger
	/// is set to -1 so that no touch ID matches it.
	/// </summary>
	private int? rightFingerID;
	private int? leftFingerID;
	private Vector2 leftFingerCenter;
	private Vector2 mDiff;
	private Vector2 leftFingerInput;
	private Vector2 rightFingerInput;
	
	private float rotationX;
	private float rotationY;
	private float originalRotation;
	
	private Vector3 moveDirection = Vector3.zero;
	private Vector3 velocityJ = Vector3.zero;	
	
	private playerScript player;	
	private Transform thisTransform;
	private CharacterController character;
	private CharacterMotor motor;	
	private Vector3 cameraVelocity = Vector3.zero;
	private Vector3 velocity = Vector3.zero;

	private bool canJump = true;
	private setupScript defs;
	
	private bool jump;
	private bool shoot;
	
	[System.NonSerialized]
	public static System.Object device;
	private float scaler;
	
	public void Start (
	)
	{
		if (setupScript.playMode != "mobile")
			return;
		
		// Scale against a 1024-pixel-wide layout: a 2048-wide screen gives 2, so the buttons
		// become 256 pixels square.
		scaler = Screen.width / 1024.0F;
		
		drag = PlayerPrefs.GetFloat("touch",defDrag);
		// Stored values below 10 are replaced by the default, which is also written back.
		if( drag < 10 )
		{
			drag = defDrag;
			PlayerPrefs.SetFloat("touch",defDrag);
		}
		
		if( setupScript.playMode != "mobile" )
			return;
		
		// setup scripts
		GameObject defsGo = GameObject.FindWithTag("setup");
		defs = (setupScript) defsGo.GetComponent(typeof(setupScript));
		
		GameObject playerGo = GameObject.FindWithTag("Player");
		player = (playerScript) playerGo.GetComponent(typeof(playerScript));
		
		motor = (CharacterMotor) GetComponent(typeof(CharacterMotor));
		thisTransform = (Transform) GetComponent(typeof(Transform));
		character = (CharacterController) GetComponent(typeof(CharacterController));
		
		// Yaw at start; rotationX is an offset added to it, so turning is relative to the spawn
		// heading.
		originalRotation = transform.rotation.eulerAngles.y;
		
		jump = false;
		
		// -----  controls setup
		var jbsize = 128 * scaler;

		Rect jumpInset = jumpButton.pixelInset;
		jumpInset.width = jumpInset.height = jbsize;
		jumpButton.pixelInset = jumpInset;
		
		Rect shootInset = shootButton.pixelInset;
		shootInset.width = shootInset.height = jbsize;
		shootButton.pixelInset = shootInset;
		
		jumpInset = jumpButton.pixelInset;
		// With scaler 2 on a 2048-wide screen the jump button starts at x 2048-512-96 = 1440 and
		// the shoot button at 2048-304 = 1744, so the two sit side by side at the right edge.
		jumpInset.x = (Screen.width - (jbsize*2) - (48*scaler));
		jumpInset.y = Screen.height/2.5F;
		jumpButton.pixelInset = jumpInset;
		
		shootInset = shootButton.pixelInset;
		shootInset.x = (Screen.width - (jbsize+(24*scaler)));
		shootInset.y = Screen.height/3;
		shootButton.pixelInset = shootInset;
	}
	
	public void Update (
	)
	{
		// setup mobile controls -- not here if not mobile
		if(setupScript.playMode != "mobile")
			return;
		//=====================
		var i = 0;
		
		float moveStickDist;
		moveStickDist = 0.0F;	
		
		
		while( i < Input.touchCount ) {
			
			// aim fingerID
			if(Input.touches[i].position.x > Screen.width/2)	
				rightFingerID = Input.touches[i].fingerId;
					
			// move fingerID
			if(Input.touches[i].position.x < Screen.width/2)	
				leftFingerID = Input.touches[i].fingerId;				
			
			// first touch phase		
			if(Input.touches[i].phase == TouchPhase.Began) {	
					
				if(jumpButton.HitTest(Input.touches[i].position) && jump == false )
					jump = true;
				
				if(shootButton.HitTest(Input.touches[i].position))
					shoot = true;
					
				if(pauseButton.HitTest(Input.touches[i].position))
					defs.SendMessage("pauseGame");
					
				// The point where a left touch begins becomes the centre of a virtual stick.
				if(Input.touches[i].position.x < Screen.width/2)	
					leftFingerCenter = Input.touches[i].position;
			}
			
			// phase Moved
			if(Input.touches[i].phase == TouchPhase.Moved) {
				// movement
				if(leftFingerID == Input.touches[i].fingerId)
				{
					mDiff = Input.touches[i].position - leftFingerCenter;
					moveStickDist = mDiff.magnitude;	
					// Distance is scaled so that moveStickDiff pixels give 50, then capped: with
					// moveStickDiff 100, a finger 60 pixels from the centre gives 30 and an input
					// length of 0.3, and 100 pixels or more gives the maximum 0.5.
					moveStickDist = (moveStickDist*50)/moveStickDiff;
					
					if(moveStickDist > 50)
						moveStickDist = 50;
						
					leftFingerInput = (mDiff.normalized * moveStickDist)/100;							
				}
				// aim
				if(rightFingerID == Input.touches[i].fingerId)
				{
					var orig = rightFingerInput;
					rightFingerInput =  Input.touches[i].deltaPosition * Time.deltaTime; 
					// An aim delta identical to last frame's value is treated as no new motion and
					// zeroed.
					if( rightFingerInput == orig)
						rightFingerInput = new Vector2(0,0);
				}
				if(shootButton.HitTest(Input.touches[i].position))
					shoot = true;
					
				// Moving or resting on the jump button clears the jump flag, so only the frame on
				// which the touch begins requests a jump.
				if(jumpButton.HitTest(Input.touches[i].position))
					jump = false;
			}
			
			// phase Stationary
			if(Input.touches[i].phase == TouchPhase.Stationary) {
				if(shootButton.HitTest(Input.touches[i].position))
					shoot = true;
					
				if(jumpButton.HitTest(Input.touches[i].position))
					jump = false;
				
				if(Input.touches[i].fingerId ==  rightFingerID)
					rightFingerInput = new Vector2(0,0);
			}					
			
			// phase ended	
			if(Input.touches[i].phase == TouchPhase.Canceled ||
				Input.touches[i].phase == TouchPhase.Ended ) {
				
				// Releasing the aim finger also stops shooting.
				if(Input.touches[i].fingerId ==  rightFingerID ) {
					rightFingerID = -1;
					rightFingerInput = new Vector2(0,0);
					
					
					shoot = false;
				}
				if(Input.touches[i].fingerId ==  leftFingerID ) {
					leftFingerID = -1;
					leftFingerInput = new Vector2(0,0);
				}
			}
			
			i++;
		}
		
		// clear inputs when the game is paused
		if( setupScript.gameState == "gamePaused" )
		{
			leftFingerID = -1;
			leftFingerInput = new Vector2(0,0);
			rightFingerID = -1;
			rightFingerInput = new Vector2(0,0);
			shoot = false;
		}
		
		// ---------------- controls movement
		
		// camera mouse sim
		var width = Screen.width;
		var height = Screen.height;
		// Screen size in layout units: with scaler 2, a 2048x1536 screen gives width 1024 and
		// height 768*0.65 = 499; narrower layouts are cut by a further 20 percent.
		width = (int)(width / scaler); 
		height = (int)(height / scaler);
		
		height = (int)(height * .65F);
		
		if(width < 1024)
		{
			width = (int)(width * .8F);
			height = (int)(height * .8F);
		}
		
		
		// With the default drag of 70, dragBase is 65, so each unit of scaled aim delta turns the
		// body by width/65, about 15.75 degrees at width 1024.
		var dragBase = 135 - drag;
		rotationX += (rightFingerInput.x/scaler) * (width / dragBase);
		rotationY += (rightFingerInput.y/scaler) * (height / dragBase);
		rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
		
		// Slerping by a fixed fraction each frame eases body yaw and pivot pitch toward their
		// targets instead of snapping.
		transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler(0, originalRotation + rotationX, 0),0.3F);	
		cameraPivot.localRotation = Quaternion.Slerp (cameraPivot.localRotation, Quaternion.Euler(-rotationY, 0, 0),0.35F);
		
		// char movement
		moveDirection = thisTransform.TransformDirection(new Vector3(leftFingerInput.x*0.5F,0, leftFingerInput.y));
		// Stick x was halved above, so sideways movement runs at half the forward speed; gravity
		// is added each frame to keep the controller pressed down.
		moveDirection *= speed;
		moveDirection += Physics.gravity;
		character.Move(moveDirection * Time.smoothDeltaTime);
		
		// simulate jump
		if(jump == true)
		{
			// The motor only receives a jump while grounded; the shoot state reaches playerScript
			// only on frames without a jump request.
			if(motor.grounded == true)
				motor.inputJump = true;
		}
		else
		{
			motor.inputJump = false;
			player.shootButton = shoot;
		}
		
		// Reset every frame, so a jump request lasts one frame.
		jump = false;
	}
}
