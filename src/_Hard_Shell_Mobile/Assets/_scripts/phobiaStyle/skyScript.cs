/*
 * Scrolls the renderer's main texture horizontally, offset growing with elapsed time.
 */
using UnityEngine;

public class skyScript : MonoBehaviour
{
	public float scrollSpeed = 0.0001f;

	public void Update() {
		float offset = Time.time * scrollSpeed;
		renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
	}
}
