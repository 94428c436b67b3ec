// Stand-in of Unity's standard asset CharacterMotor, written for this project: only the jump that touchScript asks for.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public bool grounded;
	public bool inputJump;
	public float jumpSpeed = 8;
	float rise;

	public void Update()
	{
		CharacterController controller = GetComponent<CharacterController>();
		grounded = controller.isGrounded;
		if (inputJump && grounded) rise = jumpSpeed;
		if (rise <= 0) return;
		controller.Move(Vector3.up * rise * Time.deltaTime);
		rise -= -Physics.gravity.y * Time.deltaTime;
	}
}
