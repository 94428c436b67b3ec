using UnityEngine;

[System.Serializable]
public class smoothMouse : MonoBehaviour
{
	// false on the Player (turns with Mouse X), true on "Main Camera" (tilts with Mouse Y)
	public bool tilt;
	public float sensitivity = 5;

	private float[] lastFrames = new float[5];
	private int frame;
	private float tiltAngle;

	public virtual void Update()
	{
		if (setupScript.playMode != "desktop")
			return;
		lastFrames[frame] = Input.GetAxis(tilt ? "Mouse Y" : "Mouse X") * sensitivity;
		frame = (frame + 1) % lastFrames.Length;
		float average = 0;
		for (int i = 0; i < lastFrames.Length; i++)
			average += lastFrames[i] / lastFrames.Length;
		if (tilt)
		{
			tiltAngle = Mathf.Clamp(tiltAngle + average, -60, 60);
			transform.localRotation = Quaternion.Euler(-tiltAngle, 0, 0);
		}
		else
			transform.Rotate(0, average, 0);
	}
}
