/*
 * Fades a full-screen blood overlay. A hit sets its alpha to 0.4, and it then fades at 0.4 per
 * second down to a floor that rises as player life drops below 25. After death it fades in at 0.5
 * per second to about 0.3.
 */
using UnityEngine;

[System.Serializable]
public class bloodScript : MonoBehaviour{
	private bool dead;
	private playerScript player;
	private float min;

	public virtual void Start () { 
		Color color = this.guiTexture.color;
		color.a = 0;
		this.guiTexture.color = color;
		GameObject p = GameObject.FindWithTag("Player");
		player = (playerScript) p.GetComponent(typeof(playerScript));
	}
	
	public virtual void Update () {
		Color color;
		if (dead) {
			if (this.guiTexture.color.a < 0.3f) {
				color = this.guiTexture.color;
				color.a = this.guiTexture.color.a + 0.5f * Time.deltaTime;
				this.guiTexture.color = color;
			}
		} else {
			if (this.guiTexture.color.a > min) {
				color = this.guiTexture.color;
				color.a = this.guiTexture.color.a -  0.4f * Time.deltaTime;
				this.guiTexture.color = color;
			}
			if (player.life < 25) {
				// Life 10 gives a floor of 0.16, and life 0 gives 0.26.
				min = 0.26f - player.life * 0.01f;
				color = this.guiTexture.color;
				color.a = Mathf.Clamp(this.guiTexture.color.a, min, 1);
				this.guiTexture.color = color;
			} else {
				min = 0f;
			}
			
		}
	}

	public virtual void isHit(){
		Color color = this.guiTexture.color;
		color.a = 0.4f;
		this.guiTexture.color = color;
	}

	public virtual void isDead() {
		dead = true;
	}
}
