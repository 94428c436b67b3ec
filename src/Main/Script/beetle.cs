/*
 * Drives a flying beetle enemy. A separate visual clone follows this physics body, which heads for
 * the player. The beetle hurts the player once on contact and dies when hit. It is also removed
 * after a random lifetime, or as soon as the game state is "waiting". Collision callbacks switch
 * between the ground animation at speed 4 and flying at speed 8.
 */
using UnityEngine;


[System.Serializable]
public class beetleScript : MonoBehaviour {
	public GameObject skin;
	public AudioClip[] sounds;
	public GameObject splat;
	private GameObject skinClone;
	private GameObject playerGo;
	private GameObject targ;
	private float spd;
	private bool dead;
	private monster Monster;

	public beetleScript() {
		Monster = new monster ();
	}

	// Use this for initialization
	public virtual void Start () {
		// clone 
		skinClone = (GameObject)Instantiate(skin, this.transform.position, this.transform.rotation);
		skinClone.name = "Beetle";
		skinClone.animation["beetleFly"].speed = 3;
		skinClone.animation["Default LW Animation"].speed = 2;
		
		playerGo = GameObject.FindWithTag("Player");
		targ = playerGo;
		spd = 8f;
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("beetle"), LayerMask.NameToLayer("cpuProxy"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Spew"), LayerMask.NameToLayer("wormMouth"), true);
		// Random.Range with ints excludes the upper bound, so the beetle lives 20 to 29 seconds.
		int d = Random.Range(20, 30);

		Invoke("removeBeetle", d);
		wings();
	}
	
	// Update is called once per frame
	public virtual void Update () {
		if (setupScript.isPaused) {
			return;
		}
		if ((this.gameObject==null) || (skinClone==null)) {return;}
		if (setupScript.gameState=="waiting") {
			removeBeetle();
		}
		Vector3 direction = new Vector3(0,0,0);
		Vector3 forward = skinClone.transform.forward;
		Quaternion rotation = new Quaternion();
		// The direction points from the target to the beetle, so the clone's forward faces away
		// from the player, and the velocity along minus forward moves the beetle toward the
		// player.
		direction = this.transform.position - targ.transform.position;
		if (direction != new Vector3(0,0,0)) {	
			rotation = Quaternion.LookRotation(direction);
			skinClone.transform.rotation = Quaternion.Slerp(skinClone.transform.rotation, rotation, Time.deltaTime * 3);
		}
		skinClone.transform.position = this.transform.position;
		// The clone is drawn 0.85 units below the body's centre.
		skinClone.transform.Translate(0, -0.85f, 0);		
		rigidbody.velocity = -forward * spd;
	}

	public virtual void OnCollisionEnter(Collision collision) {
		// Touching anything halves the speed and plays the ground animation until OnCollisionExit
		// restores flying at speed 8.
		if (dead || (skinClone==null)) {return;}
		skinClone.animation.Play("Default LW Animation");
		spd = 4f;
	}

	public virtual void OnCollisionStay(Collision colInfo) {
		if (dead || (this.gameObject==null) || (skinClone==null)) {return;}

		if ((colInfo.collider.name == "Player") && (!(setupScript.gameState=="cutScene"))) {
			// Setting dead first stops later stay callbacks from hitting the player again; the
			// message carries this object and damage 1.
			dead = true;
			UnityScript.Lang.Array op = new UnityScript.Lang.Array();
			op.push(this.gameObject);
			op.push(1);
			colInfo.collider.SendMessage("hit", op);
			AudioSource.PlayClipAtPoint(sounds[1], transform.position);
			removeBeetle();
		} else if (colInfo.collider.name == "part1:scape") {
			// On the collider named part1:scape, the clone is tilted so its up axis matches the
			// first contact normal.
			ContactPoint c = colInfo.contacts[0];
			skinClone.transform.rotation = Quaternion.FromToRotation(Vector3.up, c.normal);
		}
	}

	public virtual void OnCollisionExit(Collision colInfo) {
		if ((this.gameObject==null) || (skinClone==null)) {return;}
		skinClone.animation.Play("beetleFly");
		spd = 8f;
		wings();
	}

	public virtual void wings() {
		if (!audio.isPlaying) {
			audio.PlayOneShot(sounds[0]);
		}
	}

	public virtual void hit(UnityScript.Lang.Array opts) {
		if (dead) {return;}
		GameObject damager = (GameObject) opts[0];
		int damage = System.Convert.ToInt32(opts[1]);
		AudioSource.PlayClipAtPoint(sounds[1], transform.position);
		GameObject splatit = (GameObject)Instantiate(splat, this.transform.position, this.transform.rotation);
		Destroy(skinClone);
		Destroy(this.gameObject);
		dead = true;
		// A kill reports 15 points to the player.
		playerGo.SendMessage("setScore", 15);
	}

	public virtual void removeBeetle() {
		Destroy(skinClone);
		Destroy(this.gameObject);
	}
}
