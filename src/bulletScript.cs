/*
 * Drives a fired projectile: it flies along its spawn-time forward direction at a fixed speed. On
 * its first collision it either reports a hit to an enemy or plays a scenery impact, spawns
 * effects, updates the player's hit or miss count and destroys itself. The static shooter and
 * damage fields are shared by all bullets and read at spawn and at impact. When the shooter's
 * gunId is 5, the bullet is slower and also explodes, damaging everything in range through
 * doDamage.
 */
using UnityEngine;
using UnityScript.Lang;

public class bulletScript : MonoBehaviour {
	public AudioClip hitSound;
	public AudioClip deflectSound;
	public GameObject sparks;
	public GameObject spark;
	public GameObject splat;
	public GameObject dust;
	public AudioClip explodeSound;
	public GameObject explo;
	private GameObject exploClone;
	[System.NonSerialized]
	public static GameObject shooter;
	private playerScript playerSc;
	[System.NonSerialized]
	public static int damage;
	private Vector3 fwd;
	private GameObject sparksClone;
	private GameObject dustClone;
	/// <summary>
	/// Seconds after Start before the bullet is destroyed if it never collides.
	/// </summary>
	private float life=3;
	private float bulletTime;
	private setupScript defs;

	public void Awake(){Start();}
	public void Start(){
		// Setup needs a shooter; without one fwd stays zero and OnCollisionEnter ignores
		// collisions.
		if(shooter==null)return;
		var go = GameObject.FindWithTag ("setup");
		defs = go.GetComponent(typeof(setupScript)) as setupScript;
		if(shooter.name=="Player"){
			// Only for the player's bullets: these layer pairs stop colliding for every object on
			// those layers, not just this bullet.
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("Bullet"),true);
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("cpuProxy"),true);
			Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Bullet"), LayerMask.NameToLayer("wormProxy"),true);
			
			playerSc = shooter.GetComponent(typeof(playerScript)) as playerScript;
		}

		audio.pitch=Random.Range(0.5f, 2.5f);//randomize pitch for cooler effect
		// set constant velocity to object
		fwd=transform.forward;
		Destroy(gameObject,life);
	}

	public void FixedUpdate(){
		// Negative speed moves the bullet opposite transform.forward: 75 units per second, or 25
		// for gunId 5.
		float bulletSpeed=-75;
		if(playerSc!=null&&playerSc.gunId==5)bulletSpeed=-25;
		rigidbody.velocity=fwd * bulletSpeed;
	
	}
	public void OnCollisionEnter(Collision collision){
		if(shooter==null)return;
		if(playerSc!=null&&playerSc.gunId==5){
			AudioSource.PlayClipAtPoint(explodeSound,transform.position);
			exploClone=Instantiate(explo,transform.position,Quaternion.identity) as GameObject;
			doDamage(transform.position);
		}
		if(collision.gameObject.tag=="Enemy"){
			
			// The hit payload is an Array of shooter then damage; gunId 5 overwrites the shared
			// static damage with 25, which later bullets also read.
			var a = new Array();
            a.push(shooter);
			if(playerSc!=null&&playerSc.gunId==5) damage = 25;
			a.push(damage);
			collision.gameObject.SendMessage("hit",a);
			
			sparksClone=Instantiate(splat,transform.position,transform.rotation) as GameObject;
			if(playerSc!=null)playerSc.hits+=1;
		}
		else{
			hitScape();
			sparksClone=Instantiate(sparks,transform.position,transform.rotation) as GameObject;
			dustClone=Instantiate(dust,transform.position,transform.rotation) as GameObject;
			if(playerSc!=null)playerSc.misses+=1;
		}

		Destroy(gameObject);
	}
	
	public void hitScape(){
		// Integer Range(0,2) yields 0 or 1, so each clip plays about half the time.
		int random = Random.Range(0,2);
		if(random!=0)AudioSource.PlayClipAtPoint(hitSound,transform.position);
		else AudioSource.PlayClipAtPoint(deflectSound,transform.position);
	}
	public void doDamage(Vector3 pos){
		int mag;
		float distance;
		Array a=null;
		// Example: blastMod 2 gives rangeMod 1.4, so the radius is 21; an enemy 5 units away gets
		// mag 30-10=20, scaled to round(20*1.4)=28.
		int blastMod = System.Convert.ToInt32(defs.ammoVals[5]);
		float rangeMod = 1+blastMod*0.2f;
		print("distance mod "+rangeMod);
		int damage = System.Convert.ToInt32(defs.dmgVals[3]);
		foreach(GameObject eItem in defs.enemyList){
			var ePos = eItem.transform.position;
			distance=Vector3.Distance(pos,ePos);
			if(distance<15*rangeMod){
				mag=(int)(30-distance*2);
				int magDmg = Mathf.RoundToInt(mag*(1+blastMod*0.2f));
				a = new Array();
                a.push(shooter);
				a.push(magDmg);
				eItem.SendMessage("hit",a);
			}
		}
	
		// The shooter takes a fixed 5 scaled by blastMod, e.g. blastMod 2 gives 7 within 7 units.
		distance=Vector3.Distance(pos,shooter.transform.position);
		if(distance<5*rangeMod){
			a= new Array();
            a.push(shooter);
			mag=5;
			int magDmg = Mathf.RoundToInt(mag*(1+blastMod*0.2f));
			a.push(magDmg);
			shooter.SendMessage("hit",a);
		}
	
		// Enemies named beetlePrefab(Clone) take a flat 5, not scaled by blastMod, within
		// 20*rangeMod.
		foreach(GameObject el in GameObject.FindGameObjectsWithTag("Enemy")){
			if(el.name=="beetlePrefab(Clone)"){
				distance=Vector3.Distance(pos,el.transform.position);
				if(distance<20*rangeMod){
					a = new Array();
                    a.push(shooter);
					a.push(5);
					el.SendMessage("hit",a);
				}
			}
		}
		
	}
	
}
