/*
 * Runs one spider enemy. Its physics body walks while a separate skin model, and in mobile mode a
 * shadow, are moved onto it each frame. The skin turns toward the Player and the body walks
 * wherever the skin faces. Near the Player it slaps, otherwise it spits on a timer; the shooting
 * and slapping flags hold it still until Invoke calls clear them. Damage comes in through hit, and
 * death goes through the shared monster helper. Outside wave 8 the spider comes back at its spawn
 * point 5 s after dying.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class spiderScript : MonoBehaviour
{
	/// <summary>
	/// Picks the spawn object "sp" + startPos and is the suffix of the skin's name; 0 skips the
	/// move and leaves the spider where it was placed.
	/// </summary>
	public int startPos;
	public GameObject skinGo;
	public GameObject shadow;
	public GameObject spew;
	// 0 step, 1 slap, 2 hurt, 3 die (as bossScript)
	public AudioClip[] sounds;
	public Material[] materials;
	public int maxLife = 20;
	[HideInInspector]
	public monster Monster = new monster();
	[HideInInspector]
	public GameObject skinClone;

	private GameObject shadClone;
	private GameObject targ;
	private GameObject googlePlay;
	private Vector3 startpos;
	private int life;
	private int damage = 5;
	private int speed = 5;
	private bool shooting;
	private bool hasShot;
	private bool slapping;
	private bool runSnd;
	private bool counted;

	public virtual void Start()
	{
		if (startPos > 0)
		{
			// Only this branch assigns startpos, the point that Update and respawn move the spider
			// back to.
			startpos = GameObject.Find("sp" + startPos).transform.position;
			transform.position = startpos;
		}
		life = maxLife;
		// The skin is not a child of this object, so Update copies the body's position onto it
		// every frame, and delayHide has to destroy it on its own.
		skinClone = (GameObject)Instantiate(skinGo, transform.position, transform.rotation);
		skinClone.name = "Spider" + startPos;
		if (setupScript.playMode == "mobile")
			shadClone = (GameObject)Instantiate(shadow, transform.position, transform.rotation);
		targ = GameObject.FindWithTag("Player");
		googlePlay = GameObject.Find("googlePlay");
		GameObject setupGo = GameObject.FindWithTag("setup");
		Monster.defs = (setupScript)setupGo.GetComponent(typeof(setupScript));
		Monster.registerMonster("spider", startPos);
		Physics.IgnoreCollision(collider, Monster.defs.cpuProxy.collider);
	}

	public virtual void Update()
	{
		if (setupScript.isPaused)
			return;
		// the wave counts 3 kills a spider (setupScript.getEnemyCount): they are its lives; the worm's spiders come with one
		if (!counted && Monster.respawns > 0)
		{
			// Copied once, on the first frame that respawns is above zero; respawn shows the skin
			// again only while spawnCtr is still above zero.
			Monster.spawnCtr = Monster.respawns;
			counted = true;
		}
		// While checkState is true, the spider is held at its spawn point with no velocity and
		// skips steering and attacks.
		if (Monster.checkState())
		{
			if (startPos > 0)
				transform.position = startpos;
			rigidbody.velocity = new Vector3(0, 0, 0);
			return;
		}
		if (setupScript.playMode == "mobile")
			Monster.shadow(transform.position, shadClone);
		skinClone.transform.position = transform.position;
		Vector3 direction = targ.transform.position - transform.position;
		direction.y = 0;
		if (direction != new Vector3(0, 0, 0))
			skinClone.transform.rotation = Quaternion.Slerp(skinClone.transform.rotation, Quaternion.LookRotation(direction), Time.deltaTime * 2);
		if (shooting || slapping)
		{
			// Only horizontal speed is removed, so the spider still falls while it spits or slaps.
			rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
			return;
		}
		// slap may return without attacking, and then the spider keeps walking this frame; a new
		// shot starts only after canShoot has cleared hasShot.
		if (Vector3.Distance(targ.transform.position, transform.position) < 2.5f)
			slap();
		else if (!hasShot)
			StartCoroutine(shoot());
		RaycastHit groundHit = new RaycastHit();
		Physics.Raycast(transform.position, Vector3.down, out groundHit, 100);
		if (groundHit.distance < 3)
		{
			skinClone.animation.CrossFade("spiderWalk", 0.25f);
			// runSnd allows only one queued footstep at a time, so steps sound at most every 0.35
			// s.
			if (!runSnd)
			{
				runSnd = true;
				Invoke("runSound", 0.35f);
			}
		}
		else
			skinClone.animation.CrossFade("spiderDrop", 0.25f);
		// Moves at speed 5 along the skin's forward direction and keeps the body's own vertical
		// velocity for gravity.
		Vector3 velocity = skinClone.transform.forward * speed;
		velocity.y = rigidbody.velocity.y;
		rigidbody.velocity = velocity;
	}

	public virtual void runSound()
	{
		runSnd = false;
		audio.PlayOneShot(sounds[0]);
	}

	public virtual IEnumerator shoot()
	{
		// One spit cycle is a 0.25 s wind-up, then 1.2 s held still until endShot, then 2 or 3 s
		// until canShoot allows the next.
		hasShot = true;
		shooting = true;
		skinClone.animation.CrossFade("spiderShoot", 0.1f);
		yield return new WaitForSeconds(0.25f);
		if (!Monster.dead)
		{
			Vector3 mouth = skinClone.transform.position + Vector3.up;
			// rockShotScript flies backwards along its forward, as bossScript.shoot aims it
			GameObject spewClone = (GameObject)Instantiate(spew, mouth, Quaternion.LookRotation(mouth - targ.transform.position));
			rockShotScript spewSc = (rockShotScript)spewClone.GetComponent(typeof(rockShotScript));
			spewSc.shooter = gameObject;
			spewSc.damage = damage;
		}
		// Queued even when the spider died during the wind-up, so shooting and hasShot are still
		// cleared.
		Invoke("endShot", 1.2f);
	}

	public virtual void endShot()
	{
		shooting = false;
		// Random.Range with int arguments excludes the maximum, so the delay is 2 or 3 s, never 4.
		Invoke("canShoot", Random.Range(2, 4));
	}

	public virtual void canShoot()
	{
		hasShot = false;
	}

	public virtual void slap()
	{
		// The offset is not normalized. With the spider 2 units straight behind the Player, the
		// dot is 2 and there is no slap; with the spider beside the Player, it is 0 and the slap
		// goes ahead.
		if (Vector3.Dot(targ.transform.forward, targ.transform.position - transform.position) > 0.5f)
			return;
		audio.PlayOneShot(sounds[1]);
		slapping = true;
		skinClone.animation.CrossFade("spiderSlap", 0.25f);
		UnityScript.Lang.Array slapOpts = new UnityScript.Lang.Array();
		slapOpts.push(skinClone.transform.forward);
		slapOpts.push(damage);
		// The slap lands at once as the spider's forward direction plus 5 damage; slapping then
		// holds the spider still for 1.5 s.
		targ.SendMessage("slapped", slapOpts);
		Invoke("endSlap", 1.5f);
	}

	public virtual void endSlap()
	{
		slapping = false;
	}

	public virtual void hit(UnityScript.Lang.Array opts)
	{
		if (Monster.dead)
			return;
		// opts[1] carries the damage; with maxLife 20, four hits of 5 kill.
		life -= Boo.Lang.Runtime.RuntimeServices.UnboxInt32(opts[1]);
		StartCoroutine(flash());
		if (life <= 0)
		{
			audio.PlayOneShot(sounds[3]);
			skinClone.animation.CrossFade("spiderDie", 0.25f);
			died();
		}
		else
			audio.PlayOneShot(sounds[2]);
	}

	public virtual IEnumerator flash()
	{
		Monster.showFlash(skinClone, 0, materials, true);
		yield return new WaitForSeconds(0.2f);
		Monster.showFlash(skinClone, 0, materials, false);
	}

	public virtual void showSkin(bool opt)
	{
		Monster.showSkin(skinClone, opt);
	}

	public virtual void died()
	{
		Monster.died();
		googlePlay.SendMessage("unlockAch", "YOUR_ACHIEVEMENT_ID");
		Invoke("delayHide", 2.5f);
		// Wave 8 spiders skip the kill update and the respawn; delayHide destroys them 2.5 s after
		// death instead of only hiding them.
		if (Monster.defs.wave != 8)
		{
			StartCoroutine(Monster.defs.updateKills(skinClone));
			Invoke("respawn", 5);
		}
	}

	public virtual void delayHide()
	{
		showSkin(false);
		if (Monster.defs.wave == 8)
		{
			Destroy(skinClone);
			Destroy(gameObject);
			Destroy(shadClone);
		}
	}

	public virtual void respawn()
	{
		Monster.dead = false;
		life = maxLife;
		transform.position = startpos;
		// With spawnCtr at zero the spider is alive again but stays invisible.
		if (Monster.spawnCtr > 0)
			showSkin(true);
	}
}
