using System;
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

/// <summary>
/// Runs a burrowing boss over four ground markers. Update picks each frame between a
/// jump-and-shockwave mode and a mode where it faces the player and bites, shoots, spits or
/// relocates. Invoke timers and coroutines flip the shared flags that Update reads.
/// </summary>
[Serializable]
public class wormScript : MonoBehaviour
{
	public AudioClip[] sounds;
	public GameObject skinGo;
	public int life = 1000;
	public Material[] materials;
	public GameObject spew;
	public int damage = 5;
	public GameObject beetle;
	public GameObject cloud;
	public GameObject wave;
	public GameObject creeper;
	public GameObject spider;
	[HideInInspector]
	public monster Monster = new monster();
	private GameObject spewClone;
	private GameObject skinClone;
	/// <summary>
	/// Holds the marker positions wrm1 to wrm4 at indices 0 to 3, and posId indexes into it.
	/// </summary>
	private Array posList = new Array(3);
	/// <summary>
	/// Scratch object whose position and rotation are overwritten before every use, as a look
	/// target or a spawn point.
	/// </summary>
	private GameObject transformer;
	private GameObject playerGo;
	private bool biting = false;
	private bool shooting = true;
	private Transform jaw;
	private bool vunerable = false;
	private GUIText health;
	private int stage = 0;
	private int phase = 1;
	private bool switching = false;
	private bool switchPos = false;
	/// <summary>
	/// Damage allowed in stage 0 before the boss burrows and starts jumping. The running total in
	/// damageChunk is reset to this value each time.
	/// </summary>
	private int damageChunkSize = 50;
	private int damageChunk = 50;
	private float dist = 0;
	private bool spitting = false;
	private int spitCtr = 1;
	private Vector3 newPos;
	private bool visible = false;
	private bool jump = false;
	private bool jumping = false;
	private bool shock;
	private float shockRad = 0;
	private int posId = 3;
	private playerScript playerSc;
	private int spawnedCtr = 1;
	private int spawnMax = 6;
	private int lastCount;
	public virtual void Start()
	{
		for (int i = 1; i < 5; i++)
			posList[i - 1] = GameObject.Find("wrm" + i).transform.position;
		// The boss starts at the fourth marker, because posId starts at 3.
		newPos = ((Vector3)posList[posId]);
		skinClone = ((GameObject)UnityEngine.Object.Instantiate(skinGo, newPos, transform.rotation));
		skinClone.animation.Play("idle");
		Monster.showSkin(skinClone, false);
		transformer = GameObject.Find("transformer");
		playerGo = GameObject.FindWithTag("Player");
		playerSc = ((playerScript)playerGo.GetComponent(typeof(playerScript)));
		jaw = Monster.getBone(skinClone, "upjaw");
		// Blocks shooting for the first four seconds, until endShot clears shooting and sets
		// visible.
		Invoke("endShot", 4);
		GameObject healthGo = GameObject.Find("blife");
		this.health = ((GUIText)healthGo.GetComponent(typeof(GUIText)));
		this.health.text = "100%";
		GameObject setup = GameObject.FindWithTag("setup");
		Monster.defs = ((setupScript)setup.GetComponent(typeof(setupScript)));
	}
	public virtual void Update()
	{
		if ((setupScript.gameState == "cutScene" || Monster.dead))
			return;
		radarUpdate();
		// Saved after radarUpdate has run, so the next frame's radarUpdate compares against this
		// frame's count.
		lastCount = Monster.defs.enemyList.Count;
		Vector3 skinPos = skinClone.transform.position;
		// Keeps the skin at a fixed height, whatever the animations or repositioning did.
		skinPos.y = -11;
		skinClone.transform.position = skinPos;
		if (jump)
		{
			if (!jumping)
			{
				// Marker indices wrap 3 to 0, but the object names are 1-based, so index 0 finds
				// wrm1.
				int nextId = posId + 1;
				if (nextId > 3)
					nextId = 0;
				int markerNumber = nextId + 1;
				GameObject marker = GameObject.Find("wrm" + markerNumber);
				transformer.transform.position = marker.transform.position;
				Vector3 target = transformer.transform.position;
				target.y = skinClone.transform.position.y;
				transformer.transform.position = target;
				skinClone.transform.LookAt(transformer.transform);
				skinClone.animation.Play("slam");
				jumping = true;
				// The slam hits at 2.2 s and the boss moves at 3.5 s. endJump clears jumping but
				// leaves jump set, so the next frame starts another jump.
				Invoke("shockWave", 2.2f);
				Invoke("endJump", 3.5f);
			}
			else if (shock)
				if (!(playerGo.transform.position.y >= -10) && playerSc.onFloor)
				{
					float playerDist = Vector3.Distance(playerGo.transform.position, skinClone.transform.position);
					// The ring grows 18 units per second from the radius of 5 that shockWave sets.
					// After one second it reaches 23. A player who is low (y below -10), on the
					// floor and inside the ring is slapped once, because shock is then cleared.
					shockRad += Time.deltaTime * 18;
					if (!(playerDist >= shockRad))
					{
						shock = false;
						Array opts = new Array();
						opts.push(-playerGo.transform.forward);
						opts.push(4);
						playerGo.SendMessage("slapped", opts);
					}
				}
		}
		else
		{
			// This object rides the upper jaw bone, so sound positions and distance checks use the
			// mouth.
			gameObject.transform.position = jaw.transform.position;
			transformer.transform.position = playerGo.transform.position;
			Vector3 lookPos = transformer.transform.position;
			lookPos.y = skinClone.transform.position.y;
			transformer.transform.position = lookPos;
			skinClone.transform.LookAt(transformer.transform);
			// While burrowing, or in stage 1 waiting for startJump, the boss cannot be damaged and
			// ignores relocation requests.
			if (switching || stage == 1)
			{
				vunerable = false;
				switchPos = false;
			}
			else if (switchPos && !spitting)
			{
				switching = true;
				AudioSource.PlayClipAtPoint(sounds[2], transform.position);
				skinClone.animation.Play("down");
				// Re-emerges faster from phase 2 on.
				if (phase > 1)
					Invoke("appear", 2);
				else
					Invoke("appear", 4);
				visible = false;
			}
			else if (spitting || biting)
				vunerable = true;
			else
			{
				dist = Vector3.Distance(playerGo.transform.position, transform.position);
				// A player farther than 25 units triggers a relocation, but only if getNewPos
				// finds a different marker.
				if (!(dist <= 25))
					if (getNewPos())
						switchPos = true;
				if (!(dist >= 8.5f))
				{
					if (!biting && visible)
					{
						biting = true;
						skinClone.animation.Play("bite");
						Invoke("biteEnd", 2.5f);
						AudioSource.PlayClipAtPoint(sounds[1], transform.position);
						StartCoroutine_Auto(bite());
					}
				}
				else if (!shooting && visible)
					if (spitCtr == 5)
					{
						StartCoroutine_Auto(spit());
						spitCtr = 1;
					}
					else
					{
						shooting = true;
						skinClone.animation.CrossFade("shoot", 0.15f);
						skinClone.animation["shoot"].speed = 0.5f;
						Invoke("playIdle", 0.75f);
						StartCoroutine_Auto(shoot());
					}
			}
		}
	}
	
	public virtual void endJump()
	{
		shock = false;
		jumping = false;
		// Moves forward one marker, wrapping 3 to 0.
		posId++;
		if (posId > 3)
			posId = 0;
		newPos = ((Vector3)posList[posId]);
		skinClone.transform.position = newPos;
		skinClone.animation.Rewind("slam");
		AudioSource.PlayClipAtPoint(sounds[2], transform.position);
	}
	public virtual void shockWave()
	{
		shock = true;
		shockRad = 5;
		AudioSource.PlayClipAtPoint(sounds[3], transform.position);
		// The jaw bone is nudged down 2, up 1.5, then up 3, which leaves the spawn point 2.5 above
		// where it started. Each effect spawns at its own height.
		Transform upjaw = Monster.getBone(skinClone, "upjaw");
		Vector3 jawPos = upjaw.position;
		jawPos.y = upjaw.position.y - 2;
		upjaw.position = jawPos;
		GameObject rise = ((GameObject)UnityEngine.Object.Instantiate(cloud, upjaw.position, transform.rotation));
		UnityEngine.Object.Destroy(rise, 10);
		jawPos = upjaw.position;
		jawPos.y = upjaw.position.y + 1.5f;
		upjaw.position = jawPos;
		GameObject dust = ((GameObject)UnityEngine.Object.Instantiate(wave, upjaw.position, transform.rotation));
		UnityEngine.Object.Destroy(dust, 2);
		jawPos = upjaw.position;
		jawPos.y = upjaw.position.y + 3;
		upjaw.position = jawPos;
		GameObject clone = null;
		// spawnedCtr is reset to 0 when stage 1 begins. Each jump's shockwave spawns while it is 0
		// to 5. On the seventh shockwave the count equals spawnMax, so jumping ends. A jaw at or
		// below -10 spawns nothing and does not advance the count.
		if (spawnedCtr < spawnMax)
		{
			if (!(upjaw.position.y <= -10))
				if (phase == 3)
				{
					// In phase 3 only the first four counts produce spiders, but the count still
					// rises. The last two waves spawn nothing.
					if (spawnedCtr < 4)
					{
						clone = ((GameObject)UnityEngine.Object.Instantiate(spider, upjaw.position, transform.rotation));
						clone.name = "spiderPrefab";
						spiderScript spiderSc = ((spiderScript)clone.GetComponent(typeof(spiderScript)));
						spiderSc.startPos = 0;
						spiderSc.Monster.spawnCtr = 1;
						clone.transform.position = upjaw.position;
					}
					spawnedCtr++;
				}
				else
				{
					clone = ((GameObject)UnityEngine.Object.Instantiate(creeper, upjaw.position, transform.rotation));
					clone.name = "creeperPrefab";
					creeperScript creeperSc = ((creeperScript)clone.GetComponent(typeof(creeperScript)));
					if (phase > 1)
						creeperSc.evolved = true;
					creeperSc.startPos = 0;
					creeperSc.Monster.spawnCtr = 1;
					clone.transform.position = upjaw.position;
					spawnedCtr++;
				}
		}
		else
			Invoke("endShockwave", 1);
	}
	public virtual void endShockwave()
	{
		stage = 0;
		spitCtr = 1;
		// Phases run 1, 2, 3, then alternate between 2 and 3.
		phase++;
		if (phase > 3)
			phase = 2;
		jump = false;
		jumping = false;
		// Holds the boss in the non-vulnerable branch until the stopJump rise and its playIdle
		// clear switching.
		switching = true;
		skinClone.animation.Stop();
		cancelInvokes();
		shooting = false;
		Invoke("stopJump", 4);
	}
	public virtual void appear()
	{
		// The boss can shoot again two seconds after rising.
		Invoke("endShot", 2);
		shooting = true;
		skinClone.animation.Play("up");
		skinClone.transform.position = newPos;
		AudioSource.PlayClipAtPoint(sounds[2], transform.position);
		Invoke("playIdle", 1);
		GameObject dust = (GameObject)UnityEngine.Object.Instantiate(cloud, newPos, transform.rotation);
		UnityEngine.Object.Destroy(dust, 10);
	}
	public virtual void playIdle()
	{
		// The idle crossfade must not cancel the stage 1 burrow or the death animation.
		if ((stage == 1 || Monster.dead))
			return;
		switching = false;
		skinClone.animation.CrossFade("idle", 0.5f);
	}
	public virtual bool getNewPos()
	{
		bool moved;
		if (spitting)
			moved = false;
		else
		{
			// Picks the nearest marker that is more than 15 units from the player. For distances
			// 10, 20, 30 and 18, the choice is index 3. If no marker qualifies, index 1 is used.
			float closest = 10000;
			int bestId = 1;
			for (int i = 0; i < 4; i++)
			{
				float posDist = Vector3.Distance(((Vector3)posList[i]), playerGo.transform.position);
				if (!(posDist <= 15))
					if (!(posDist >= closest))
					{
						closest = posDist;
						bestId = i;
					}
			}
			// Compares against the skin's current position, so a boss already standing on the
			// chosen marker reports no move.
			if (!RuntimeServices.EqualityOperator(posList[bestId], skinClone.transform.position))
			{
				posId = bestId;
				newPos = ((Vector3)posList[bestId]);
				// Stops pending idle, shot and mouth timers from undoing the burrow that Update is
				// about to start.
				cancelInvokes();
				moved = true;
			}
			else
				moved = false;
		}
		return moved;
	}
	public virtual IEnumerator shoot()
	{
		CancelInvoke("endShot");
		CancelInvoke("endMouth");
		AudioSource.PlayClipAtPoint(sounds[5], transform.position);
		// Wind-up before the projectile. The boss becomes vulnerable only after it.
		yield return new WaitForSeconds(0.5f);
		vunerable = true;
		transformer.transform.position = transform.position;
		transformer.transform.LookAt(playerGo.transform);
		// Turns the spawn rotation to face away from the player.
		transformer.transform.forward = -transformer.transform.forward;
		Vector3 shotPos = transformer.transform.position;
		shotPos.y = transformer.transform.position.y - 0.5f;
		transformer.transform.position = shotPos;
		spewClone = ((GameObject)UnityEngine.Object.Instantiate(spew, transformer.transform.position, transformer.transform.rotation));
		rockShotScript spewSc = ((rockShotScript)spewClone.GetComponent(typeof(rockShotScript)));
		spewSc.shooter = gameObject;
		spewSc.damage = damage;
		Invoke("endMouth", 0.6f);
		// Shoots more often from phase 2 on.
		if (phase > 1)
			Invoke("endShot", 2);
		else
			Invoke("endShot", 3);
		spitCtr++;
	}
	public virtual void endShot()
	{
		shooting = false;
		visible = true;
	}
	public virtual void endMouth()
	{
		vunerable = false;
		spitting = false;
	}
	public virtual IEnumerator bite()
	{
		CancelInvoke("playIdle");
		vunerable = true;
		Array opts = new Array();
		opts.push(-playerGo.transform.forward);
		opts.push(6);
		yield return new WaitForSeconds(0.7f);
		float dist = Vector3.Distance(playerGo.transform.position, skinClone.transform.position);
		// Damage applies only if the player is still within 6 units when the bite lands, 0.7 s
		// after it starts.
		if (!(dist >= 6))
			playerGo.SendMessage("slapped", opts);
		Invoke("playIdle", 1.7f);
	}
	public virtual void biteEnd()
	{
		biting = false;
		Invoke("playIdle", 1);
		vunerable = false;
	}
	public virtual void showBoss()
	{
		Monster.showSkin(skinClone, true);
	}
	public virtual IEnumerator spit()
	{
		spitting = true;
		AudioSource.PlayClipAtPoint(sounds[4], skinClone.transform.position);
		skinClone.animation.Play("spit");
		cancelInvokes();
		Invoke("playIdle", 3);
		Invoke("endMouth", 2.7f);
		yield return new WaitForSeconds(0.5f);
		StartCoroutine_Auto(spawnBeetles());
	}
	public virtual void startJump()
	{
		switching = false;
		jump = true;
	}
	public virtual void stopJump()
	{
		skinClone.animation.Play();
		skinClone.animation.Play("up");
		Invoke("playIdle", 1);
	}
	public virtual void hit(Array opts)
	{
		if (!vunerable)
			AudioSource.PlayClipAtPoint(sounds[6], transform.position);
		else
		{
			if (Monster.dead)
				return;
			object source = opts[0];
			// Accepts a first element of any type and coerces it to GameObject.
			if (!(source is GameObject))
				source = RuntimeServices.Coerce(source, typeof(GameObject));
			GameObject attacker = ((GameObject)source);
			int damageToDeal = RuntimeServices.UnboxInt32(opts[1]);
			life -= damageToDeal;
			// Damage dealt while spitting, or outside stage 0, skips the chunk count. For example,
			// three hits of 20 take the chunk from 50 to -10 and start stage 1.
			if (life > 0 && stage == 0 && !spitting)
			{
				damageChunk -= damageToDeal;
				if (damageChunk < 0)
				{
					stage = 1;
					damageChunk = damageChunkSize;
					Invoke("startJump", 5);
					switching = true;
					skinClone.animation.Play("down");
					spawnedCtr = 0;
					cancelInvokes();
					// Returning here skips the health text, the flash and the hurt sound for the
					// hit that triggers stage 1.
					return;
				}
			}
			// The display shows a quarter of life, floored and clamped at 0. A life of 398 shows
			// 99%.
			float shownLife = life * 0.25f;
			shownLife = Mathf.Floor(shownLife);
			if (!(shownLife >= 0))
				shownLife = 0;
			health.text = RuntimeServices.op_Addition(shownLife, "%");
			StartCoroutine_Auto(flash());
			if (life <= 0)
			{
				audio.PlayOneShot(sounds[4]);
				playerGo.SendMessage("setScore", 1000);
				Monster.dead = true;
				cancelInvokes();
				died();
			}
			else
				AudioSource.PlayClipAtPoint(sounds[0], transform.position);
		}
	}
	public virtual void died()
	{
		StartCoroutine_Auto(Monster.defs.updateKills(skinClone));
		Monster.defs.SendMessage("switchCam", true);
		skinClone.animation.Play("die", PlayMode.StopAll);
		// The death plays at the first marker, turned toward the second camera.
		skinClone.transform.position = ((Vector3)posList[0]);
		transformer.transform.position = Monster.defs.cameras[1].transform.position;
		Vector3 lookPos = transformer.transform.position;
		lookPos.y = skinClone.transform.position.y;
		transformer.transform.position = lookPos;
		skinClone.transform.LookAt(transformer.transform);
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Enemy");
		// Sends a 500-damage hit, attributed to the player, to every object tagged Enemy.
		for (int ctr = 0; ctr < arr.Length; ctr++)
		{
			Array op = new Array();
			op.push(playerGo);
			op.push(500);
			arr[ctr].SendMessage("hit", op);
		}
	}
	public virtual IEnumerator flash()
	{
		Monster.showFlash(skinClone, 0, materials, true);
		yield return new WaitForSeconds(0.2f);
		Monster.showFlash(skinClone, 0, materials, false);
	}
	public virtual IEnumerator spawnBeetles()
	{
		removeBeetles();
		// Ten beetles, 0.1 s apart. Because the transformer faces away from the player, the local
		// -3 on z places each beetle 3 units toward the player and 2.5 below the mouth.
		for (int i = 1; i < 11; i++)
		{
			transformer.transform.position = transform.position;
			transformer.transform.LookAt(playerGo.transform);
			transformer.transform.forward = -transformer.transform.forward;
			transformer.transform.Translate(0, -2.5f, -3);
			GameObject beetleSpawn = (GameObject)UnityEngine.Object.Instantiate(beetle, transformer.transform.position, transformer.transform.rotation);
			yield return new WaitForSeconds(0.1f);
		}
	}
	public virtual void removeBeetles()
	{
		GameObject[] beetles = GameObject.FindGameObjectsWithTag("beetles");
		for (int i = 0; i < beetles.Length; i++)
			UnityEngine.Object.Destroy(beetles[i]);
	}
	public virtual void radarUpdate()
	{
		// Rebuilt every frame from objects tagged Enemy, keeping only those named creeperPrefab or
		// spiderPrefab, which are the names shockWave gives its spawns.
		Monster.defs.enemyList = new System.Collections.ArrayList();
		GameObject radar;
		int ctr = 0;
		GameObject[] arr = GameObject.FindGameObjectsWithTag("Enemy");
		for (int len = arr.Length; ctr < len; ctr++)
			if (arr[ctr].name == "creeperPrefab" || arr[ctr].name == "spiderPrefab")
				Monster.defs.enemyList.Add(arr[ctr]);
		// The radar is asked to redraw only when the count changes from the previous frame.
		if (Monster.defs.enemyList.Count != lastCount)
		{
			radar = GameObject.Find("radarCam");
			radar.SendMessage("unReady");
			radar.SendMessage("makeDots");
		}
	}
	/// <summary>
	/// Cancels only these three timers. Pending appear, startJump, endJump, shockWave and stopJump
	/// calls still fire.
	/// </summary>
	public virtual void cancelInvokes()
	{
		CancelInvoke("endShot");
		CancelInvoke("endMouth");
		CancelInvoke("playIdle");
	}
}
