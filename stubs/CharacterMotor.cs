// Stand-in of Unity's standard asset CharacterMotor, written for this project: gravity on the
// CharacterController each frame, and the jump that touchScript asks for with inputJump while grounded.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public bool grounded;
	public bool inputJump;
	public float jumpSpeed = 15;
	float rise;

	public void Update()
	{
		if (grounded) rise = inputJump ? jumpSpeed : -1;
		else rise += Physics.gravity.y * Time.deltaTime;
		CharacterController controller = GetComponent<CharacterController>();
		controller.Move(Vector3.up * rise * Time.deltaTime);
		grounded = controller.isGrounded;
	}
}
