/*
 * Drives one creeper enemy. Start spawns a visible skin model, plain or evolved, that follows an
 * invisible physics body. Each frame, Update either parks the body at its spawn marker while the
 * shared monster state says so, or runs ground checks, target finding, steering, slapping,
 * shooting and jumping, then picks an animation. One shared "transformer" object is moved and
 * turned as a scratch pointer by several methods, so its pose is only meaningful right after it is
 * set. Timed Invoke callbacks clear the action flags that Update tests, and damage arrives through
 * hit, which can lead to died, an evolve sequence and respawn.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class creeperScript : MonoBehaviour
{
	
	/// <summary>
	/// Index 0 is the normal skin and index 1 the evolved skin.
	/// </summary>
	public GameObject[] skinGo;
	
	public GameObject shadow;
	
	public GameObject splat;
	
	public AudioClip screech;
	
	public AudioClip leftStep;
	
	public AudioClip rightStep;
	
	public AudioClip slapSound;
	
	public AudioClip evolveSound;
	
	public AudioClip dieSound;
	
	public AudioClip chargeSound;
	
	/// <summary>
	/// Spawn marker number: above zero, Start moves to the object named "rs" plus this number; it
	/// also names the skin clone.
	/// </summary>
	public int startPos;
	
	public Material[] materials;
	
	public Material[] materials2;
	
	/// <summary>
	/// Base health; an evolved creeper gets twice this in Start, evolveSwitch and respawn.
	/// </summary>
	public int maxLife;
	
	public GameObject evolveFX;
	
	public GameObject spew;
	
	[HideInInspector]
	public monster Monster = new monster();
	
	[HideInInspector]
	public bool evolved;
	
	[HideInInspector]
	public bool evolving;
	
	[HideInInspector]
	public GameObject evolvePart;
	
	[HideInInspector]
	public GameObject skinClone;
	
	/// <summary>
	/// Multiplies the turn rate used to steer away from obstacles when there is no target; its sign
	/// sets the turn direction.
	/// </summary>
	[HideInInspector]
	public int dir = 4;
	
	[HideInInspector]
	public Vector3 startpos;
	
	private GameObject shadClone;

	/// <summary>
	/// Scene object shared as a scratch pointer for LookAt and ray directions; each user overwrites
	/// its position and rotation.
	/// </summary>
	private GameObject transformer;
	
	private transScript transSc;
	
	/// <summary>
	/// Set by OnCollisionStay so the next Update skips turning the skin toward its movement.
	/// </summary>
	private bool skipPa;
	
	private bool onFloor;
	
	/// <summary>
	/// Counts frames whose ground ray under the skin is longer than 0.1; above 10 it clears
	/// onFloor.
	/// </summary>
	private int floorCounter;
	
	private float speed;
	
	private bool angChange;
	
	/// <summary>
	/// Height of the skin above the floor hit, measured in checkOnFloor and subtracted in Update so
	/// the model sits on the ground.
	/// </summary>
	private float offs;
	
	private GameObject targ;
	
	/// <summary>
	/// Starts at 100 so distance checks treat the creeper as far from any target before one is
	/// found.
	/// </summary>
	private float targetDist = 100f;
	
	private GameObject playerGo;

	private bool attacked;
	
	private float sight = 15f;
	
	private bool stepping;
	
	private float stepTime;
	
	private bool slapping;
	
	/// <summary>
	/// Target's height above the creeper, set by findPlayer and hit; widens the search range and
	/// sets jump strength.
	/// </summary>
	private float targetHeight;
	
	private bool jumping;
	
	private bool shooting;
	
	/// <summary>
	/// While true no new shot starts; startShot clears it after a delay.
	/// </summary>
	private bool hasShot;
	
	private bool canSeeTarget;
	
	private Transform gunBone;
	
	private GameObject spewClone;
	
	private GameObject splatter;
	
	/// <summary>
	/// Projectile damage: 3, or 6 once evolved.
	/// </summary>
	private int damage = 3;
	
	private int life;
	
	private bool hasSlapped;
	
	private bool breakAway;
	
	/// <summary>
	/// True for 2 seconds after the target was seen facing away from the creeper; blocks slapping.
	/// </summary>
	private bool behind;
	
	private AudioSource audioP;
	
	private Vector3 fwd;
	
	private float ypos;
	
	/// <summary>
	/// After death, makes Update sink the skin and then shrink it.
	/// </summary>
	private bool deathDelay;
	
	private Transform deathTrans;
	
	private RaycastHit groundhit;
	
	/// <summary>
	/// True while touching another creeper body; slows patrol speed to 2.
	/// </summary>
	private bool grouped;
	
	/// <summary>
	/// True during the evolve transition: the body is frozen while on the floor and hit ignores
	/// damage.
	/// </summary>
	private bool rage;
	
	private Collider bossProxy;
	
	private GameObject googlePlay;
	
	
	public virtual void Start()
	{
        // Zero or below keeps the position the object already has in the scene.
        if (startPos > 0)
        {
            startpos = GameObject.Find("rs" + startPos).transform.position;
            transform.position = startpos;
        }

        transformer = GameObject.Find ("transformer");
		transSc = ((transScript)(transformer.GetComponent(typeof(transScript))));
		// Evolved creepers start with double life, sight 30 instead of 15, damage 6 and the second
		// skin.
		if (evolved)
		{
			life = maxLife * 2;
			sight = 30;
			damage = 6;
			skinClone = ((GameObject)Instantiate(skinGo[1], transform.position, transform.rotation));
		}
		else
		{
			life = maxLife;
			skinClone = ((GameObject)Instantiate(skinGo[0], transform.position, transform.rotation));
		}
		// The shadow clone exists only in mobile mode, and Update moves it only then.
		if (setupScript.playMode == "mobile")
		{
			shadClone = ((GameObject)Instantiate(shadow, transform.position, transform.rotation));
			shadClone.transform.localScale = new Vector3(2, 2, 2);
		}
		skinClone.name = "Creeper" + startPos;
		playerGo = GameObject.FindWithTag("Player");
		googlePlay = GameObject.Find("googlePlay");
		GameObject setupGo = GameObject.FindWithTag("setup");
		Monster.defs = ((setupScript)(setupGo.GetComponent(typeof(setupScript))));
        Monster.registerMonster("creeper", startPos);
		Component[] componentsT = skinClone.GetComponentsInChildren(typeof(Transform));
		// Child transform 16 of the skin is used as the muzzle; the index follows the model's
		// hierarchy order.
		gunBone = ((Transform)componentsT[16]);
		audioP = ((AudioSource)gameObject.GetComponent(typeof(AudioSource)));
		GameObject bossProxyGo = GameObject.Find("part1:bossProxy");
		bossProxy = ((Collider)bossProxyGo.GetComponent(typeof(Collider)));
		// Keeps this body from colliding with the cpuProxy collider.
		Physics.IgnoreCollision(collider, Monster.defs.cpuProxy.collider);
	}
	
	/// <summary>
	/// Runs 3.5 s after death is seen; on wave 8 the creeper is destroyed, otherwise only hidden
	/// until respawn cancels this.
	/// </summary>
	public virtual void delayHide()
	{
		showSkin(false);
        if (Monster.defs.wave == 8)
        {
            UnityEngine.Object.Destroy(skinClone);
            UnityEngine.Object.Destroy(gameObject);
            UnityEngine.Object.Destroy(shadClone);            
        }
	}

	public virtual void Update()
	{
        // While paused nothing moves, but Invoke timers keep running.
        if (setupScript.isPaused)
            return;

        // This ground ray feeds the floorCounter test below.
        Physics.Raycast(skinClone.transform.position, new Vector3(0, -1, 0), out groundhit, 100);
		if (setupScript.playMode == "mobile")
		{
			Monster.shadow(transform.position, shadClone);
		}
		// Death sink: the skin drops 8 units per second until the root bone is within 0.5 of the
		// ground, then shrinks by 0.5 per second on each axis.
		if (deathDelay)
		{
			Physics.Raycast(deathTrans.position, new Vector3(0, -1, 0), out groundhit, 100);
			if (!(groundhit.distance <= 0.5f))
			{
				skinClone.transform.Translate(new Vector3(0, -(8 * Time.deltaTime), 0), Space.World);
			}
			else
			{
				skinClone.transform.localScale = skinClone.transform.localScale - ((Vector3.one) * Time.deltaTime * 0.5f);
			}
		}
		// While the shared state reports inactive, the body is held on its marker with zero
		// velocity; wave 8 sends every creeper to marker 1.
		if (Monster.checkState())
		{
			if (Monster.dead)
			{
				Invoke("delayHide", 3.5f);
			}
            if (Monster.defs.wave == 8)
                startPos = 1;
			transform.position = GameObject.Find("rs" + startPos).transform.position;
			rigidbody.velocity = new Vector3(0, 0, 0);
		}
		else if (rage && onFloor)
		{
			rigidbody.velocity = new Vector3(0, 0, 0);
		}
		else
		{
			// A target is looked up again each frame unless hit marked the creeper as attacked and
			// it still has one.
			if (targ == null || !attacked)
			{
				targ = findPlayer();
			}
			if (targ != null)
			{
				targetDist = Vector3.Distance(targ.transform.position, transform.position);
				// A target standing within 1 unit horizontally, such as directly above, is
				// dropped.
				if (floorPos(targ.transform.position))
				{
					targ = null;
				}
			}
			// Transformer is put at the body's x and z but the skin's height, so LookAt turns the
			// skin along last frame's movement; moves under 0.25 are ignored.
			ypos = skinClone.transform.position.y;
			transformer.transform.position = transform.position;
			Vector3 transPos = transformer.transform.position;
			transPos.y = ypos;
			transformer.transform.position = transPos;
			float distTrans = Vector3.Distance(transformer.transform.position, transform.position);
			Transform lastLook = skinClone.transform;
			if ((distTrans > 0.25f) && (!skipPa))
			{
				skinClone.transform.LookAt(transformer.transform);
			}
			else
			{
				skipPa = false;
			}
			skinClone.transform.position = transform.position;
			// Only a floor hit from checkOnFloor resets the counter, so flight is detected after
			// 11 frames without one.
			if (!(groundhit.distance <= 0.1f))
            {
                floorCounter++;
			}
			bool wasOnFloor = onFloor;
			if (checkOnFloor("part1:scape") == 1)
			{
				onFloor = true;
				floorCounter = 0;
			}
			if (floorCounter > 10)
			{
				onFloor = false;
			}
			// Any change of floor state plays the jump animation and blocks shooting for 0.5 s.
			if (wasOnFloor != onFloor)
			{
				skinClone.animation.Play("creeperJump");
				hasShot = true;
				Invoke("startShot", 0.5f);
			}
			// Example: body at y 1.2 over floor at 0 gives offs 1.2, so the skin is set to y 0.
			Vector3 skinPos = skinClone.transform.position;
			skinPos.y = skinClone.transform.position.y - offs;
			skinClone.transform.position = skinPos;
			// Patrol speed is 3, 4.5 when evolved, and 2 when grouped, which overrides the evolved
			// speed.
			if (onFloor && !slapping)
			{
				fwd = skinClone.transform.forward;
				speed = 3;
				if (evolved)
				{
					speed = 4.5f;
				}
				if (grouped)
				{
					speed = 2;
				}
				RaycastHit hit = default(RaycastHit);
				bool raycast = Physics.Raycast(transform.position, fwd, out hit, sight);
				if (targ == null)
				{
					// Without a target, a hit ahead turns the skin at (sight − distance) × dir
					// degrees per second: sight 15 and a wall at 5 gives 10 × dir.
					if (raycast)
					{
						float angle = sight - hit.distance;
						skinClone.transform.Rotate(0, angle * dir * Time.deltaTime, 0);
					}
				}
				else
				{
					// Chase speed is 5, or 6 evolved, dropping to 2 when another creeper body is
					// straight ahead.
					speed = 5;
					if (evolved)
					{
						speed = 6;
					}
					if (raycast && hit.collider.name == "creeperPrefab")
					{
						speed = 2;
					}
					// A dot product above 0.1 means the target's forward points away from the
					// creeper, so the creeper is behind it.
					if (!(Vector3.Dot(targ.transform.forward, targ.transform.position - transform.position) <= 0.1f))
					{
						behind = true;
						Invoke("endBehind", 2);
					}
					// Beyond 1.6 the creeper faces the target and may slap again; within it, one
					// slap per approach.
					if (!(targetDist <= 1.6f))
					{
						hasSlapped = false;
						lookStraightAt(targ, ypos);
					}
					else
					{
						if (!hasSlapped && !behind && !slapping && !Monster.dead)
						{
							slap();
						}
					}
					// Random.Range(1, 3) returns 1 or 2, so about half of frames try to shoot;
					// while shooting, the frozen animation is posed by vertical angle, e.g. 20
					// degrees gives 0.5 + 0.2 = 0.7.
					if (UnityEngine.Random.Range(1, 3) == 1 && canSeeTarget && (!jumping))
					{
						if (!shooting && !hasShot)
						{
							StartCoroutine(shoot());
						}
						if (shooting)
						{
							float chAng = transSc.getAngle(skinClone.transform, targ.transform, "x");
							float normal = 0.5f + (chAng * 0.01f);
							skinClone.animation["creeperShoot"].normalizedTime = normal;
						}
					}
					// A jump starts only when the target is farther than half the sight, e.g.
					// beyond 7.5 for sight 15; FixedUpdate applies its force for 0.5 s.
					if (!(jumping || shooting || (targetDist <= sight * 0.5f)))
					{
						jumping = true;
						Invoke("endJump", 0.5f);
					}
				}
				if (!shooting)
				{
					fwd = skinClone.transform.forward;
					// Within 2.5 of the target the creeper moves at half speed.
					if (!(targetDist <= 2.5f))
					{
						rigidbody.velocity = fwd * speed;
					}
					else
					{
						rigidbody.velocity = fwd * (speed * 0.5f);
					}
				}
				else
				{
					rigidbody.velocity = new Vector3(0, 0, 0);
				}
				// Extra downward force keeps the walking body pressed to the ground.
				rigidbody.AddForce(Vector3.down * 100);
			}
			// During a slap the body stops and keeps facing the target.
			if (slapping)
			{
				rigidbody.velocity = new Vector3(0, 0, 0);
				lookStraightAt(targ, ypos);
			}
			Transform newLook = skinClone.transform;
			skinClone.transform.rotation = Quaternion.RotateTowards(lastLook.rotation, newLook.rotation, 0.001f * Time.deltaTime);
			// Speed becomes the real velocity so the walk animation and footstep timing match the
			// actual motion.
			speed = rigidbody.velocity.magnitude;
			setAnim();
		}
	}
	
	/// <summary>
	/// While jumping, the body gets a jump strength of at least 3, e.g. 3 gives 210 upward and 120
	/// forward, until its y reaches targetHeight; otherwise a constant 250 pulls it down.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (jumping)
		{
			lookStraightAt(targ, ypos);
			float jump = targetHeight;
			if (!(jump >= 3))
			{
				jump = 3;
			}
			if (!(transform.position.y >= targetHeight))
			{
				rigidbody.AddForce(Vector3.up * (jump * 2 * 35));
				rigidbody.AddForce(fwd * (jump * 2 * 20));
			}
		}
		else
		{
			rigidbody.AddForce(Vector3.down * 250);
		}
	}
	
	/// <summary>
	/// Freezes the shoot pose, ends shooting after 0.75 s through endShot, and fires 0.4 s in
	/// unless the target was lost.
	/// </summary>
	public virtual IEnumerator shoot()
	{
		shooting = true;
		hasShot = true;
		skinClone.animation.Play("creeperShoot");
		skinClone.animation["creeperShoot"].speed = 0;
		AudioSource.PlayClipAtPoint(chargeSound, transform.position);
		Invoke("endShot", 0.75f);
		// The projectile's rotation is the look-at rotation from the gun bone toward the target,
		// then reversed; it carries this creeper as shooter and its current damage.
		yield return new WaitForSeconds(0.4f);
		if (targ == null)
		{
			yield break;
		}
		transformer.transform.position = gunBone.position;
		transformer.transform.LookAt(targ.transform.position);
		transformer.transform.forward = -transformer.transform.forward;
		spewClone = ((GameObject)Instantiate(spew, gunBone.position, transformer.transform.rotation));
		rockShotScript spewSc = ((rockShotScript)(spewClone.GetComponent(typeof(rockShotScript))));
		spewSc.shooter = gameObject;
		spewSc.damage = damage;
	}
	
	/// <summary>
	/// Turns the skin toward the target on a level plane at height yp, then casts from the body
	/// toward the target; canSeeTarget changes only when that ray hits something.
	/// </summary>
	public virtual void lookStraightAt(GameObject tg, float yp)
	{
		if (tg == null)
		{
			return;
		}
		transformer.transform.position = tg.transform.position;
		Vector3 lookPos = transformer.transform.position;
		lookPos.y = yp;
		transformer.transform.position = lookPos;
		skinClone.transform.LookAt(transformer.transform);
		transformer.transform.position = transform.position;
		transformer.transform.LookAt(tg.transform);
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(transform.position, transformer.transform.forward, out hit, 1000))
		{
			if (hit.collider.gameObject.tag == "Player")
			{
				canSeeTarget = true;
			}
			else
			{
				canSeeTarget = false;
			}
		}
	}
	
	/// <summary>
	/// Any contact sets skipPa; the landscape contact also counts as floor.
	/// </summary>
	public virtual void OnCollisionStay(Collision colInfo)
	{
		skipPa = true;
		if (colInfo.collider.name == "part1:scape")
		{
			onFloor = true;
		}
		if (colInfo.collider.name == "creeperPrefab")
		{
			grouped = true;
		}
	}
	
	public virtual void OnCollisionExit(Collision colInfo)
	{
		if (colInfo.collider.name == "creeperPrefab")
		{
			grouped = false;
		}
	}
	
	/// <summary>
	/// Slap and shoot animations are left alone; the walk plays at half the speed, at least 0.5:
	/// speed 5 gives 2.5.
	/// </summary>
	public virtual void setAnim()
	{
		if (slapping || shooting)
		{
			return;
		}
		if (onFloor)
		{
			skinClone.animation.CrossFade("creeperWalk");
			float walkAnim = speed * 0.5f;
			if (!(walkAnim >= 0.5f))
			{
				walkAnim = 0.5f;
			}
			skinClone.animation["creeperWalk"].speed = walkAnim;
			steps();
		}
		else
		{
			skinClone.animation.CrossFade("creeperDrop");
		}
	}

    /// <summary>
    /// Returns 1 only when not jumping and a ray up to 2 units down hits the named floor or the
    /// sound proxy within 1.6; only then is offs updated.
    /// </summary>
    public virtual int checkOnFloor(string nm)
	{
		if (jumping)
		{
			return 0;
		}
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(transform.position, Vector3.down, out hit, 2))
		{
			if ((hit.collider.name == nm) || (hit.collider.name == "part1:sndProxy"))
			{
				if (!(hit.distance <= 1.6f))
				{
					return 0;
				}
				offs = skinClone.transform.position.y - hit.point.y;
				return 1;
			}
		}
		return 0;
	}
	
	/// <summary>
	/// Sees the player only if it is in range and the first ray hit carries the Player tag; a
	/// bossProxy hit within range also counts.
	/// </summary>
	public virtual GameObject findPlayer()
	{
		float distPlayer = Vector3.Distance(playerGo.transform.position, transform.position);
		targetHeight = playerGo.transform.position.y - transform.position.y;
		transformer.transform.position = transform.position;
		transformer.transform.LookAt(playerGo.transform);
		// Range grows by the height difference when the player is more than 2 above: sight 15 and
		// height 4 gives 19.
		float findDist = sight;
		if (!(targetHeight <= 2))
		{
			findDist += targetHeight;
		}
		// While breaking away, a player in range is ignored for 2 s before breakAway clears.
		if (breakAway && distPlayer < findDist)
		{
			Invoke("endBreakAway", 2);
			return null;
		}
		bool playerTag = false;
		RaycastHit hit = default(RaycastHit);
		if (Physics.Raycast(transform.position, transformer.transform.forward, out hit, findDist))
		{
			if (hit.collider.gameObject.tag == "Player")
			{
				playerTag = true;
			}
			if ((hit.collider.name == "part1:bossProxy") && distPlayer < findDist)
			{
				return playerGo;
			}
		}
		// Losing sight of a current target starts a break-away.
		if (!playerTag && targ != null)
		{
			breakAway = true;
		}
		if (distPlayer < findDist && playerTag)
		{
			return playerGo;
		}
		return null;
	}
	
	public virtual void endBreakAway()
	{
		breakAway = false;
	}
	
	/// <summary>
	/// True when the horizontal distance to the point is under 1.
	/// </summary>
	public virtual bool floorPos(Vector3 tg)
	{
		tg.y = transform.position.y;
		return (Vector3.Distance(tg, transform.position) < 1);
	}
	
	/// <summary>
	/// opts[0] is the attacker, coerced to a GameObject, and opts[1] the damage; the local damage
	/// hides the field of the same name.
	/// </summary>
	public virtual void hit(UnityScript.Lang.Array opts)
	{
		if (Monster.dead || rage)
		{
			return;
		}
		object sender = opts[0];
        if (!(sender is GameObject))
        {
            sender = Boo.Lang.Runtime.RuntimeServices.Coerce(sender, typeof(GameObject));
        }
		GameObject aggress = ((GameObject)(sender));
		int damage = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(opts[1]);
		AudioSource.PlayClipAtPoint(screech, transform.position);
		targ = aggress;
		// A non-player attacker is forgotten after 10 s.
		if (targ != playerGo)
			Invoke("leaveAlone", 10);
		targetHeight = targ.transform.position.y - transform.position.y;
		attacked = true;
		// From 4 s on, every 2 s, leaveAttack checks whether to give up the attacker.
		InvokeRepeating("leaveAttack", 4, 2);
		life -= damage;
		StartCoroutine(flash());
		// A kill scores 100 for an evolved creeper and 50 otherwise.
		if (life <= 0)
		{
			int scoreInt;
			if (evolved)
			{
				scoreInt = 100;
			}
			else
			{
				scoreInt = 50;
			}
			playerGo.SendMessage("setScore", scoreInt);
			StartCoroutine(died());
		}
	}
	
	public virtual void leaveAlone()
	{
		targ = null;
	}
	
	/// <summary>
	/// Drops the target and stops repeating once the target is farther than sight.
	/// </summary>
	public virtual void leaveAttack()
	{
		if (!(targetDist <= sight))
		{
			targ = null;
			attacked = false;
			CancelInvoke("leaveAttack");
		}
	}
	
	/// <summary>
	/// Footsteps alternate sides at 0.8 − 0.1 × speed seconds, at least 0.1: speed 5 gives one step
	/// every 0.3 s.
	/// </summary>
	public virtual void steps()
	{
		stepTime += Time.deltaTime;
		float delay = 0.8f - (speed * 0.1f);
		if (!(delay >= 0.1f))
		{
			delay = 0.1f;
		}
		if (!(stepTime <= delay))
		{
			if (stepping)
			{
				AudioSource.PlayClipAtPoint(leftStep, transform.position);
			}
			else
			{
				AudioSource.PlayClipAtPoint(rightStep, transform.position);
			}
			stepping = !stepping;
			stepTime = 0;
		}
	}
	
	/// <summary>
	/// Only the player is damaged, 0.2 s into the slap; endSlap runs after 1 s.
	/// </summary>
	public virtual void slap()
	{
		slapping = true;
		AudioSource.PlayClipAtPoint(slapSound, transform.position);
		if (targ == playerGo)
		{
			Invoke("slapPlayer", 0.2f);
		}
		skinClone.animation.Play("creeperSlap");
		skinClone.animation["creeperSlap"].speed = 3;
		Invoke("endSlap", 1);
	}
	
	/// <summary>
	/// The slap lands only if the player is still within 1.6, and sends the skin's forward
	/// direction and 2 damage, or 4 evolved.
	/// </summary>
	public virtual void slapPlayer()
	{
		if (!(targetDist <= 1.6f))
		{
			return;
		}
		int slapDamage = 2;
		if (evolved)
		{
			slapDamage = 4;
		}
		UnityScript.Lang.Array slapOpts = new UnityScript.Lang.Array();
		slapOpts.push(skinClone.transform.forward);
		slapOpts.push(slapDamage);
		playerGo.SendMessage("slapped", slapOpts);
	}
	
	public virtual void endSlap()
	{
		hasSlapped = true;
		slapping = false;
	}
	
	public virtual void endShot()
	{
		shooting = false;
		hasShot = true;
		// The int overload of Random.Range gives a 2 or 3 second wait before the next shot.
		Invoke("startShot", UnityEngine.Random.Range(2, 4));
	}
	
	public virtual void endBehind()
	{
		behind = false;
	}
	
	public virtual void startShot()
	{
		hasShot = false;
	}
	
	/// <summary>
	/// Ends the jump so FixedUpdate goes back to pulling the body down.
	/// </summary>
	public virtual void endJump()
	{
		AudioSource.PlayClipAtPoint(screech, transform.position);
		jumping = false;
	}
	
	/// <summary>
	/// Replaces the skin with the evolved model in the same pose, resets life and damage, and finds
	/// the gun bone again, since the old bone was destroyed.
	/// </summary>
	public virtual void evolveSwitch()
	{
		Vector3 pos = skinClone.transform.position;
		Quaternion rot = skinClone.transform.rotation;
		Destroy(skinClone);
		life = maxLife * 2;
		damage = 6;
		skinClone = ((GameObject)Instantiate(skinGo[1], pos, rot));
		skinClone.animation.Play("creeperRage");
		Component[] componentsT = skinClone.GetComponentsInChildren(typeof(Transform));
		gunBone = ((Transform)componentsT[16]);
		Invoke("evolveEnd", 2);
	}
	
	/// <summary>
	/// Ends the evolve sequence; the effect object is destroyed 2 s later.
	/// </summary>
	public virtual void evolveEnd()
	{
		rage = false;
		evolving = false;
		evolved = true;
		Destroy(evolvePart, 2);
	}
	
	public virtual IEnumerator died()
	{
		// When evolving is set, death becomes evolution: effect, skin swap after 1 s, and rage
		// until evolveEnd.
		if (evolving)
		{
			audioP.PlayOneShot(evolveSound);
			skinClone.animation.Play("creeperRage");
			skinClone.animation["creeperRage"].speed = 1f;
			evolvePart = ((GameObject)Instantiate(evolveFX, skinClone.transform.position, Quaternion.identity));
			Invoke("evolveSwitch", 1);
			evolvePart.transform.Rotate(-90, 0, 0);
			rage = true;
			yield break;
		}
		// Root bone is lowered 0.5 before the death animation; the sink in Update follows this
		// bone.
		deathTrans = Monster.getBone(skinClone, "root");
		float heightP = deathTrans.position.y - 0.5f;
		Vector3 posP = deathTrans.position;
		posP.y = heightP;
		deathTrans.position = posP;
		StartCoroutine(flash());
		AudioSource.PlayClipAtPoint(dieSound, transform.position);
		skinClone.animation.CrossFade("creeperDie");
		skinClone.animation["creeperDie"].speed = 2;
		Monster.died();
		// On wave 8 there is no kill update and no respawn.
		if (Monster.defs.wave != 8)
		{
			StartCoroutine(Monster.defs.updateKills(skinClone));
			Invoke("respawn", 5);
		}
		googlePlay.SendMessage("unlockAch", "YOUR_ACHIEVEMENT_ID");
		// The splat and the sinking start 0.75 s after death.
		yield return new WaitForSeconds(0.75f);
		splatter = ((GameObject)Instantiate(splat, deathTrans.position, Quaternion.identity));
		deathDelay = true;
	}

    /// <summary>
    /// Moves to a marker chosen by the monster helper, restores life and scale, and cancels any
    /// pending delayHide.
    /// </summary>
    public virtual void respawn()
    {
        startpos = Monster.getStartPos("rs");
        transform.position = startpos;
        Monster.dead = false;
        deathDelay = false;
        life = maxLife;
        if (evolved)
            life += maxLife;
        skinClone.transform.localScale = Vector3.one;
        CancelInvoke("delayHide");
        // The skin is shown again only while the spawn counter is above zero.
        if (Monster.spawnCtr > 0)
            showSkin(true);
    }
	
	/// <summary>
	/// Returns the angle between the two vectors built from the height difference and the distance,
	/// minus 90: a point 1 above at distance 1 gives 45 − 90 = −45.
	/// </summary>
	public virtual float vAng(Vector3 a, Vector3 b)
	{
		float length = a.y - b.y;
		float width = Vector3.Distance(a, b);
		return (Vector3.Angle(new Vector3(0, length, width), new Vector3(0, length, 0))) - 90;
	}
	
	/// <summary>
	/// Shows the flash materials for 0.2 s, using the evolved set when evolved.
	/// </summary>
	public virtual IEnumerator flash()
	{
		if (evolved)
		{
			Monster.showFlash(skinClone, 1, materials2, true);
			yield return new WaitForSeconds(0.2f);
			Monster.showFlash(skinClone, 1, materials2, false);
		}
		else
		{
			Monster.showFlash(skinClone, 1, materials, true);
			yield return new WaitForSeconds(0.2f);
			Monster.showFlash(skinClone, 1, materials, false);
		}
	}
	
	/// <summary>
	/// Shows or hides the current skin clone.
	/// </summary>
	public virtual void showSkin(bool opt)
	{
		Monster.showSkin(skinClone, opt);
	}

    public virtual void Main()
    {
    }
}
