/*
 * Runs a boar enemy that moves toward its target, stops to paw when the target comes near, then
 * charges and gores anything tagged Player or Enemy. A visual clone follows this physics body. A
 * shared monster helper handles flashing, skin visibility, shadows and death state, and the
 * "transformer" object marks the point the boar steers at. When killed, the boar freezes, hides,
 * and later respawns at the "br1" marker with full life.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class boarScript : MonoBehaviour {
	public int startPos;
	public GameObject skinGo;
	public GameObject shadow;
	public GameObject splat;
	public AudioClip[] sounds;
	public Material[] materials;
	public int maxLife;
	public GameObject dust;
	[HideInInspector]
	public monster Monster;
	public GameObject skinClone;
	private GameObject shadClone; 
	private GameObject transformer;
	private int life;
	private GameObject splatter;
	private GameObject playerGo;
	private Vector3 startpos;
	private GameObject targ;
	private bool spotted;
	private bool attacking;
	private bool goring;
	private bool runSnd;
	private int damage;
	private float sight;
	private bool deathDelay;
	private GameObject googlePlay;

	/// <summary>
	/// Each gore deals 7 damage, and targets within 14 units are noticed.
	/// </summary>
	public boarScript() {
		Monster = new monster ();
		damage = 7;
   	sight = 14f;
	}

	public virtual void Start () {
		startpos = (GameObject.Find ("br1")).transform.position;
		this.transform.position = startpos;
		transformer = GameObject.Find("transformer");
		
		life = maxLife;
		// clone 
		skinClone = (GameObject)Instantiate(skinGo, this.transform.position, this.transform.rotation);
		skinClone.name = "Boar" + startPos;
		skinClone.transform.position = startpos;
		playerGo = GameObject.FindWithTag("Player");
		googlePlay = GameObject.Find("googlePlay");
		if (setupScript.playMode == "mobile") {
			shadClone = (GameObject)Instantiate(shadow, this.transform.position, this.transform.rotation);
			shadClone.transform.localScale = new Vector3(2, 2, 2);
		}
		GameObject setupGo = GameObject.FindWithTag("setup");
		Monster.defs = (setupScript) setupGo.GetComponent(typeof(setupScript));
		targ = playerGo;
		skinClone.animation["boarIdle"].speed = 0.5f;
		skinClone.animation["boarTrot"].speed = 1.5f;
		skinClone.animation["boarRun"].speed = 2.5f;
		// The body is then lifted above the origin; Update places it at br1 whenever
		// Monster.checkState returns true.
		this.transform.position = new Vector3(0, 25, 0);		
		// The boar never collides with the setup's cpuProxy.
		Physics.IgnoreCollision(this.collider, Monster.defs.cpuProxy.collider);
	}
	
	public virtual void delayHide() {
		this.showSkin(false);
	}

	public virtual void Update () {
		if (setupScript.isPaused) {
			return;
		}
		// While the death coroutine runs, Update does nothing until respawn clears this flag.
		if (deathDelay) {return;}
		if (Monster.checkState()) {
			if (Monster.dead) {
				// This runs every frame while dead, queueing another hide each time; respawn
				// cancels all pending delayHide calls.
				this.Invoke("delayHide", 2.5f);
			}
			this.transform.position = (GameObject.Find ("br1")).transform.position;
			this.rigidbody.velocity = new Vector3(0,0,0);
		} else {
			Vector3 direction = new Vector3(0,0,0);
			Quaternion rotation = new Quaternion();
			int spd = 6;
			Vector3 forward = skinClone.transform.forward;
			float targHeight = targ.transform.position.y - this.transform.position.y;
			float targDist = 100f;
			if (setupScript.playMode == "mobile") {
				Monster.shadow(this.transform.position, shadClone);
			}
			targDist = Vector3.Distance(targ.transform.position, this.transform.position);
			RaycastHit terrHeight = new RaycastHit();
			// The ground height straight below the boar, found within 100 units, becomes the
			// height of the steering point.
			Physics.Raycast(this.transform.position, new Vector3(0,-1,0),out terrHeight, 100);
			float maxHeight = terrHeight.point.y;
			this.rigidbody.AddForce(Vector3.down * 300);
			// The transformer takes the target's position at the boar's ground height, so the turn
			// toward it stays level.
			transformer.transform.position = targ.transform.position;
			Vector3 tarTrans = transformer.transform.position;
			tarTrans.y = maxHeight;
			transformer.transform.position = tarTrans;
			
			if (goring) {
				this.rigidbody.velocity = new Vector3(0,0,0);
			} else {
				// In range, the boar first stands and paws; two seconds later paw() sets
				// attacking, and the boar then runs at speed 9.
				if (((this.transform.position.y - targHeight) >= -15) && (targDist < sight)) {
					if (!(this.spotted || this.attacking)) {
						spotted = true;
						this.skinClone.animation.Play("boarPaw");
						Invoke("paw", 2);
						audio.PlayOneShot(sounds[5]);
					}
					if (this.attacking) {
						spd = 9;
						this.skinClone.animation.CrossFade("boarRun");
						if (!this.runSnd) {
							// everytime boar runs, he passes through transition where he is still 
							//   and needs to play snort, so play sound after delay
							// the bool makes sure during the transition time, it doesnt keep Invoking the method.
							// after time has passed, the bool is set false again
							runSnd = true;
							Invoke("runSound", 0.28f);
						}
					}
				} else {
					// Out of range, it trots at speed 3 and drops any spot or attack.
					this.skinClone.animation.CrossFade("boarTrot");				
					spd = 3;
					this.spotted = false;
					this.attacking = false;
				}
				direction = transformer.transform.position - this.transform.position;
				if (direction != new Vector3(0,0,0)) {		
					rotation = Quaternion.LookRotation(direction);
					skinClone.transform.rotation = Quaternion.Slerp(skinClone.transform.rotation, rotation, Time.deltaTime * 1.5f);
				}
				skinClone.transform.position = this.transform.position;
				skinClone.transform.Translate(0, -0.8f, 0);
				// Forward was read before this frame's turn, so the body moves along last frame's
				// facing; while pawing it stands still.
				if (!this.spotted) {
					this.rigidbody.velocity = forward * spd;
				} else {
					this.rigidbody.velocity = new Vector3(0,0,0);
				}
			}	
		}
	}

	public virtual void hit(UnityScript.Lang.Array opts) {
		if (Monster.dead) {return;}
		GameObject damager = (GameObject) opts[0];
		int damage = System.Convert.ToInt32(opts[1]);
		// The damager becomes the target; leaveAlone switches back to the player after 10 seconds
		// if the attacker was not the player.
		targ = damager;
		if (targ != playerGo) {Invoke("leaveAlone", 10);}
		life -= damage;
		StartCoroutine(flash());
   		if (life <= 0) {
			audio.PlayOneShot(sounds[2]);
    		this.skinClone.animation.Play("boarDie");
    		StartCoroutine(died());
			playerGo.SendMessage("setScore", 150);
		} else {
			audio.PlayOneShot(sounds[3]);
		}
	}
   	
   	public virtual void leaveAlone () {
   		targ = playerGo;
   	}

   	/// <summary>
   	/// Spawns dust that is destroyed after 3 seconds, and clears runSnd so the next charge can
   	/// schedule the sound again.
   	/// </summary>
   	public virtual void runSound() {
		audio.PlayOneShot(sounds[4]);
		GameObject dustClone = (GameObject)Instantiate(dust, this.transform.position, this.skinClone.transform.rotation);
		Destroy(dustClone, 3);
		runSnd = false;
   	}

   	public virtual void paw() {
		spotted = false;
		attacking = true;
   	}

	public virtual System.Collections.IEnumerator flash() {
		Monster.showFlash(skinClone, 0, materials, true);
		yield return new WaitForSeconds(0.2f);
		Monster.showFlash(skinClone, 0, materials, false);
	}
	
	public virtual void showSkin(bool opt) {
		Monster.showSkin(skinClone, opt);
   	}
	
	public virtual System.Collections.IEnumerator died() {
		// The kill is counted through the setup object, and deathDelay freezes Update. Respawn
		// follows 2 seconds plus 4 seconds after this starts, 6 in all.
		StartCoroutine(flash());
		this.Monster.died();
		StartCoroutine(Monster.defs.updateKills (skinClone));
		deathDelay = true;
		// leave a splat
		splatter = (GameObject)Instantiate(splat, this.transform.position, Quaternion.identity);
		yield return new WaitForSeconds(2f);
		Invoke("respawn", 4);
		this.googlePlay.SendMessage("unlockAch", "ACHIEVEMENT_ID_PLACEHOLDER");
	}

	public virtual void respawn() {
		this.transform.position = startpos;
		Monster.dead = false;
		life = maxLife;
		deathDelay = false;
		this.CancelInvoke("delayHide");
		// The skin is shown again only while the monster's spawnCtr is above zero.
		if (Monster.spawnCtr > 0) {
			this.showSkin(true);
		}
	}

	public virtual void gore() {
		this.spotted = false;
		this.attacking = true;
		// goring is cleared 1.5 seconds later; until then Update holds the boar still and no new
		// gore can start.
		this.Invoke("endGore", 1.5f);
	}

	public virtual void endGore() {
		goring = false;
	}

	public virtual void OnCollisionEnter(Collision collision) {
		if (targ == null) {return;}
	  	// Goring goes on only when the dot product of the target's forward with the vector from
	  	// boar to target is at most 0.25. For example, a target facing straight away with the boar
	  	// 2 units behind gives 2, and the contact is ignored.
	  	if (!(Vector3.Dot(targ.transform.forward, (targ.transform.position - this.transform.position)) <= 0.25f)) {
	  		return;
	  	}
		if ((collision.gameObject.tag == "Player") || (collision.gameObject.tag == "Enemy")) {
			UnityScript.Lang.Array op = new UnityScript.Lang.Array();
			op.push(this.gameObject);
			op.push(damage);
			if (!(goring || Monster.dead)) {
				goring = true;
				this.skinClone.animation.CrossFade("boarAttack", 0.15f);
				this.skinClone.animation["boarAttack"].speed = 1.5f;
				audio.PlayOneShot(sounds[0]);
				this.gore();
				// A player is also pushed along the boar's facing with slap damage 4, before the
				// regular hit of 7.
				if (collision.gameObject.tag == "Player") {
					UnityScript.Lang.Array op2 = new UnityScript.Lang.Array();
					int slapDamage = 4;
					op2.push(this.skinClone.transform.forward);
					op2.push(slapDamage);
					playerGo.SendMessage("slapped", op2);
				}
				collision.gameObject.SendMessage("hit", op);
			}
		}
	}
	
	/// <summary>
	/// Passing true turns off collisions between the boar layer and the bug, Creeper and Player
	/// layers; false turns them back on.
	/// </summary>
	public virtual void toggleCols(bool opt) {
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("boar"), LayerMask.NameToLayer("bug"), opt);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("boar"), LayerMask.NameToLayer("Creeper"), opt);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("boar"), LayerMask.NameToLayer("Player"), opt);
   	}
}
