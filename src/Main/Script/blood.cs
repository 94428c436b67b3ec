using UnityEngine;

[System.Serializable]
public class bloodScript : MonoBehaviour{
	private bool dead;
	private playerScript player;
	private float min;

	public virtual void Start () { 
		GUITexture bl = this.guiTexture;
		Color bco = bl.color;
		float bbb = 0;
		bco.a = bbb;
		bl.color = bco;
		GameObject p;
		p = GameObject.FindWithTag("Player");
		player = (playerScript) p.GetComponent(typeof(playerScript));
	}
	
	public virtual void Update () {
		float am;
		Color col;
		float ax;
		Color cox;
		float by;
		Color ne;
		if (dead) {
			if (this.guiTexture.color.a < 0.3f) {
				am = this.guiTexture.color.a + 0.5f * Time.deltaTime;
				col = this.guiTexture.color;
				col.a = am;
				this.guiTexture.color = col;
			}
		} else {
			if (this.guiTexture.color.a > min) {
				ax = this.guiTexture.color.a -  0.4f * Time.deltaTime;
				cox = this.guiTexture.color;
				cox.a = ax;
				this.guiTexture.color = cox;
			}
			if (player.life < 25) {
				min = 0.26f - player.life * 0.01f;
				by = Mathf.Clamp(this.guiTexture.color.a, min, 1);
				ne = this.guiTexture.color;
				ne.a = by;
				this.guiTexture.color = ne;
			} else {
				min = 0f;
			}
			
		}
	}

	public virtual void isHit(){
		float n = 0.4f;
		Color bl = this.guiTexture.color;
		bl.a = n;
		this.guiTexture.color = bl;
		float f = n;
		Color co = this.guiTexture.color;
		co.a = f;
		this.guiTexture.color = co;
	}

	public virtual void isDead() {
		dead = true;
	}
}
