/*
 * Moves its GUITexture's alpha toward 0 (fadeIn) or toward 1 (fadeOut) by speed per second on each
 * call, clamped; blacked sets it to 1 at once.
 */
using UnityEngine;

[System.Serializable]
public class fader : MonoBehaviour
{
	public virtual void fadeIn(float speed)
	{
		Color c = guiTexture.color;
		c.a = Mathf.Clamp(c.a - speed * Time.deltaTime, 0, 1);
		guiTexture.color = c;
	}

	public virtual void fadeOut(float speed)
	{
		Color c = guiTexture.color;
		c.a = Mathf.Clamp(c.a + speed * Time.deltaTime, 0, 1);
		guiTexture.color = c;
	}

	public virtual void blacked()
	{
		Color c = guiTexture.color;
		c.a = 1;
		guiTexture.color = c;
	}
}
