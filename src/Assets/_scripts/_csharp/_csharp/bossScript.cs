/*
 * Runs a boss enemy that walks toward a target, climbs walls, and takes turns shooting, spewing
 * beetles and slapping. This object is an invisible rigidbody body that does the moving. A
 * separately instantiated skin clone follows it and plays the animations, and a hit-point clone is
 * kept at the skin's head bone. Nothing moves until showBoss sets started; after that FixedUpdate
 * picks actions from busy and ready flags. Delayed Invoke callbacks (endShot then canShoot,
 * endSpew then canSpew, endSlap, endClimb) clear those flags so the next action can fire. hit
 * lowers life, updates the on-screen percentage, and at zero stops all movement and awards the
 * kill.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class bossScript : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject skinGo;

	public UnityEngine.GameObject shadow;

	public UnityEngine.GameObject hitPoint;

	public UnityEngine.Material[] materials;

	public UnityEngine.GameObject beetle;

	public UnityEngine.Material[] skin;

	public int maxLife;

	public UnityEngine.AudioClip[] sounds;

	public UnityEngine.GameObject spew;

	[UnityEngine.HideInInspector]
	public monster Monster;

	private UnityEngine.GameObject shadClone;

	/// <summary>
	/// Shared scene object used as a scratch transform for aim points; its position only means
	/// anything right after it is set in the same call.
	/// </summary>
	private UnityEngine.GameObject transformer;

	private transScript transSc;

	private UnityEngine.GameObject skinClone;

	private UnityEngine.GameObject playerGo;

	private int life;

	private UnityEngine.GameObject targ;

	private bool climbing;

	private bool started;

	private UnityEngine.GameObject hitClone;

	private bool dead;

	private bool shooting;

	private bool hasShot;

	private bool runSnd;

	private bool slapping;

	private UnityEngine.GameObject spewClone;

	private int damage;

	private float targetDist;

	private bool spewing;

	private bool hasSpewed;

	private UnityEngine.Transform headBone;

	private UnityEngine.GUIText health;

	public bossScript()
	{
		this.Monster = new monster();
		this.damage = 8;
		// Starting true keeps the first spew from firing until canSpew runs, 20 s after Start.
		this.hasSpewed = true;
	}

	public virtual void Start()
	{
		UnityEngine.Transform spawnPoint = UnityEngine.GameObject.Find("bs").transform;
		this.transform.rotation = spawnPoint.rotation;
		// Rotation is copied from the spawn marker, but the position is a fixed world point.
		this.transform.position = new UnityEngine.Vector3(16.5f, -6.8f, 51.1f);
		this.transformer = UnityEngine.GameObject.Find("transformer");
		this.transSc = ((transScript)this.transformer.GetComponent(typeof(transScript)));
		this.life = maxLife;
		this.skinClone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.skinGo, this.transform.position, this.transform.rotation));
		this.skinClone.name = "Boss";
		this.playerGo = UnityEngine.GameObject.FindWithTag("Player");
		UnityEngine.GameObject setupGo = UnityEngine.GameObject.FindWithTag("setup");
		this.Monster.defs = ((setupScript)setupGo.GetComponent(typeof(setupScript)));
		// The skin starts hidden; showBoss reveals it.
		this.Monster.showSkin(this.skinClone, false);
		this.Monster.showFlash(this.skinClone, 0, this.skin, false);
		if (setupScript.playMode == "mobile")
		{
			this.shadClone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.shadow, this.transform.position, this.transform.rotation));
			this.shadClone.transform.localScale = new UnityEngine.Vector3(4f, 4f, 4f);
		}
		this.hitClone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.hitPoint, this.transform.position, this.transform.rotation));
		this.hitClone.name = "bossHit";
		this.hitClone.transform.localScale = new UnityEngine.Vector3(2f, 2f, 2f);
		this.hitClone.layer = 1;
		hitPointScript hitSc = (hitPointScript)this.hitClone.GetComponent(typeof(hitPointScript));
		hitSc.parentGo = this.gameObject;
		this.targ = this.playerGo;
		// Takes the head bone by its index in GetComponentsInChildren order, where index 0 is the
		// skin root itself, so changing the model's bone layout changes which transform is used.
		UnityEngine.Component[] bones = this.skinClone.GetComponentsInChildren(typeof(UnityEngine.Transform));
		this.headBone = (UnityEngine.Transform)bones[3];
		UnityEngine.GameObject lifeGo = UnityEngine.GameObject.Find("blife");
		this.health = (UnityEngine.GUIText)lifeGo.GetComponent(typeof(UnityEngine.GUIText));
		this.health.text = "100%";
		this.Invoke("canSpew", 20f);
	}

	/// <summary>
	/// Runs only after showBoss, while the boss is alive and the game is unpaused; each physics
	/// step sets the body velocity and moves the skin and hit point after it.
	/// </summary>
	public virtual void FixedUpdate()
	{
		if (setupScript.isPaused)
		{
			return;
		}
		if (!this.started)
		{
			return;
		}
		if (this.dead)
		{
			return;
		}
		UnityEngine.Vector3 direction = new UnityEngine.Vector3(0f, 0f, 0f);
		UnityEngine.Quaternion rotation = default(UnityEngine.Quaternion);
		int speed = 8;
		float groundY = 0f;
		UnityEngine.Vector3 forward = this.skinClone.transform.forward;
		// While any attack plays, the body is held still and none of the follow-up positioning
		// below runs.
		if (this.shooting || this.slapping || this.spewing)
		{
			this.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		}
		else
		{
			if (setupScript.playMode == "mobile")
			{
				this.Monster.shadow(this.transform.position, this.shadClone);
			}
			UnityEngine.RaycastHit groundHit = default(UnityEngine.RaycastHit);
			// If the ray misses, the default hit has distance 0, so the boss counts as grounded.
			UnityEngine.Physics.Raycast(this.transform.position, -this.skinClone.transform.up, out groundHit, 100f);
			float distance = groundHit.distance;
			if (distance < 3f)
			{
				this.skinClone.animation.CrossFade("spiderWalk", 0.25f);
				if (!this.runSnd)
				{
					this.runSnd = true;
					this.Invoke("runSound", 0.35f);
				}
				// A ready spew takes priority over a shot. shoot sets hasShot before its first
				// yield, so it does not restart on the next step.
				if (!this.hasShot)
				{
					if (!this.hasSpewed)
					{
						this.puke();
					}
					else
					{
						this.StartCoroutine_Auto(this.shoot());
					}
				}
			}
			else
			{
				this.skinClone.animation.CrossFade("spiderDrop", 0.25f);
			}
			groundY = groundHit.point.y;
			UnityEngine.Vector3 position = this.targ.transform.position;
			// Climbing is only tried below y = 10. A wall within 3 units whose hit point is above
			// the boss's y minus 3 becomes the aim point; with no wall close ahead, endClimb is
			// scheduled for 0.5 s later, once per step.
			if (this.transform.position.y <= 10f)
			{
				UnityEngine.RaycastHit wallHit = default(UnityEngine.RaycastHit);
				bool wallAhead = UnityEngine.Physics.Raycast(this.transform.position, forward, out wallHit, 100f);
				if (wallAhead && wallHit.distance < 3f)
				{
					if (wallHit.point.y + 3 > this.transform.position.y)
					{
						position = wallHit.point;
						this.climbing = true;
					}
				}
				else
				{
					this.Invoke("endClimb", 0.5f);
				}
			}
			else
			{
				this.climbing = false;
			}
			if (this.climbing)
			{
				// Aiming 10 units above the wall point pitches the skin upward; speed triples from
				// 8 to 24.
				groundY = position.y + 10;
				speed *= 3;
			}
			this.transformer.transform.position = position;
			UnityEngine.Vector3 lookPos = this.transformer.transform.position;
			lookPos.y = groundY;
			this.transformer.transform.position = lookPos;
			direction = this.transformer.transform.position - this.transform.position;
			if (direction != new UnityEngine.Vector3(0f, 0f, 0f))
			{
				rotation = UnityEngine.Quaternion.LookRotation(direction);
				this.skinClone.transform.rotation = UnityEngine.Quaternion.Slerp(this.skinClone.transform.rotation, rotation, UnityEngine.Time.deltaTime * 1.2f);
			}
			if (this.climbing)
			{
				this.rigidbody.velocity = forward * speed;
			}
			else
			{
				// Clamping to 5 sets a minimum pull toward the ground. Example: ground 2 units
				// below becomes 5, giving (forward + (0,-1.25,0)) * 8, which is a y of -10. Ground
				// 12 below gives -3 * 8 = -24.
				if (distance < 5f)
				{
					distance = 5f;
				}
				this.rigidbody.velocity = (forward + new UnityEngine.Vector3(0f, -distance * 0.25f, 0f)) * speed;
			}
			// With a small t, the Lerp lands near the body, so the skin keeps only a slight lag;
			// it is then offset 2 units down along its own up axis.
			this.skinClone.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, this.skinClone.transform.position, UnityEngine.Time.deltaTime * 0.75f);
			this.hitClone.transform.position = this.headBone.position;
			this.hitClone.transform.Translate(0f, -0.5f, 0.5f);
			this.skinClone.transform.Translate(0f, -2f, 0f);
			// Walk playback is 1.6 at speed 8 and 4.8 while climbing.
			this.skinClone.animation["spiderWalk"].speed = speed * 0.2f;
			this.targetDist = UnityEngine.Vector3.Distance(this.targ.transform.position, this.transform.position);
			if (!this.slapping)
			{
				// The boss slaps once the target is under 5 units away and no slap is running.
				if (this.targetDist < 5f)
				{
					this.slap();
				}
			}
		}
	}

	/// <summary>
	/// Must be called from outside to start the boss; the proxy collider is enabled but set to
	/// ignore the player's collider.
	/// </summary>
	public virtual void showBoss()
	{
		this.Monster.showSkin(this.skinClone, true);
		UnityEngine.GameObject proxy = UnityEngine.GameObject.Find("part1:bossProxy");
		proxy.collider.enabled = true;
		UnityEngine.Physics.IgnoreCollision(this.playerGo.collider, proxy.collider);
		this.started = true;
	}

	public virtual void endClimb()
	{
		this.climbing = false;
	}

	/// <summary>
	/// opts[0] is the attacker and opts[1] the integer damage. The attacker becomes the new target.
	/// Example: maxLife 200 and life 137 give 68.5, floored to "68%", and negatives show as 0%.
	/// </summary>
	public virtual void hit(UnityScript.Lang.Array opts)
	{
		if (this.dead)
		{
			return;
		}
		object sender = opts[0];
		if (!(sender is UnityEngine.GameObject))
		{
			sender = RuntimeServices.Coerce(sender, typeof(UnityEngine.GameObject));
		}
		UnityEngine.GameObject attacker = (UnityEngine.GameObject)sender;
		int dmg = RuntimeServices.UnboxInt32(opts[1]);
		this.targ = attacker;
		this.life -= dmg;
		float percent = this.life * 100f / this.maxLife;
		percent = UnityEngine.Mathf.Floor(percent);
		if (percent < 0f)
		{
			percent = 0f;
		}
		this.health.text = RuntimeServices.op_Addition(percent, "%");
		this.StartCoroutine_Auto(this.flash());
		if (this.life > 0)
		{
			this.audio.PlayOneShot(this.sounds[2]);
		}
		else
		{
			// Setting dead stops both FixedUpdate and further hits.
			this.audio.PlayOneShot(this.sounds[3]);
			this.skinClone.animation.CrossFade("spiderDie", 0.25f);
			this.StartCoroutine_Auto(this.Monster.defs.updateKills(this.skinClone));
			this.playerGo.SendMessage("setScore", 5000);
			this.died();
		}
	}

	/// <summary>
	/// Turns the flash on for material slots 1 and 0, then off again after 0.2 s.
	/// </summary>
	public virtual System.Collections.IEnumerator flash()
	{
		this.Monster.showFlash(this.skinClone, 1, this.materials, true);
		this.Monster.showFlash(this.skinClone, 0, this.skin, true);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		this.Monster.showFlash(this.skinClone, 1, this.materials, false);
		this.Monster.showFlash(this.skinClone, 0, this.skin, false);
	}

	public virtual void died()
	{
		this.dead = true;
		this.StartCoroutine_Auto(this.spawnBeetles());
	}

	/// <summary>
	/// After a 0.25 s wind-up, the shot spawns 6 units above the body. Its rotation is the
	/// look-at-target rotation with forward reversed. hasShot stays set until canShoot, which runs
	/// 2 to 3 s after endShot.
	/// </summary>
	public virtual System.Collections.IEnumerator shoot()
	{
		this.hasShot = true;
		this.shooting = true;
		this.skinClone.animation.CrossFade("spiderShoot", 0.1f);
		yield return new UnityEngine.WaitForSeconds(0.25f);
		this.transformer.transform.position = this.transform.position;
		this.transformer.transform.Translate(0f, 6, 0f);
		this.transformer.transform.LookAt(this.targ.transform);
		this.transformer.transform.forward = -this.transformer.transform.forward;
		this.spewClone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.spew, this.transformer.transform.position, this.transformer.transform.rotation));
		rockShotScript spewSc = ((rockShotScript)this.spewClone.GetComponent(typeof(rockShotScript)));
		spewSc.shooter = this.gameObject;
		spewSc.damage = this.damage;
		this.Invoke("endShot", 1.2f);
		yield break;
	}

	public virtual void slap()
	{
		// The dot product uses the unnormalized offset from boss to target, so the cutoff depends
		// on distance as well as facing. A target facing away from the boss with a large enough
		// offset is not slapped.
		if (!(UnityEngine.Vector3.Dot(this.targ.transform.forward, this.targ.transform.position - this.transform.position) > 0.5f))
		{
			this.audio.PlayOneShot(this.sounds[1]);
			this.slapping = true;
			this.skinClone.animation.CrossFade("spiderSlap", 0.25f);
			this.skinClone.animation["spiderSlap"].speed = 1.5f;
			// Only the player gets the slapped message, carrying the skin's forward as direction
			// and 8 as force.
			if (this.targ == this.playerGo)
			{
				UnityScript.Lang.Array slapOpts = new UnityScript.Lang.Array();
				int slapForce = 8;
				slapOpts.push(this.skinClone.transform.forward);
				slapOpts.push(slapForce);
				this.playerGo.SendMessage("slapped", slapOpts);
			}
			this.Invoke("endSlap", 1.5f);
		}
	}

	public virtual void endSlap()
	{
		this.slapping = false;
	}

	public virtual void endShot()
	{
		this.shooting = false;
		// The integer Range excludes its maximum, so the delay is 2 or 3 seconds.
		int seconds = UnityEngine.Random.Range(2, 4);
		this.Invoke("canShoot", seconds);
	}

	public virtual void canShoot()
	{
		this.hasShot = false;
	}

	/// <summary>
	/// A spew holds the boss in place for 3 s and spawns beetles. The next spew is allowed 20 s
	/// after it ends.
	/// </summary>
	public virtual void puke()
	{
		this.audio.PlayOneShot(this.sounds[3]);
		this.hasSpewed = true;
		this.spewing = true;
		this.skinClone.animation.CrossFade("spiderSpew", 0.25f);
		this.audio.PlayOneShot(this.sounds[3]);
		this.StartCoroutine_Auto(this.spawnBeetles());
		this.Invoke("endSpew", 3f);
	}

	public virtual void endSpew()
	{
		this.Invoke("canSpew", 20f);
		this.spewing = false;
	}

	public virtual void canSpew()
	{
		this.hasSpewed = false;
	}

	/// <summary>
	/// Clearing runSnd lets FixedUpdate schedule the next step sound, so sounds[0] repeats about
	/// every 0.35 s while grounded.
	/// </summary>
	public virtual void runSound()
	{
		this.runSnd = false;
		this.audio.PlayOneShot(this.sounds[0]);
	}

	/// <summary>
	/// Clears objects tagged beetles, then spawns 10 clones at the head bone, 0.1 s apart.
	/// </summary>
	public virtual System.Collections.IEnumerator spawnBeetles()
	{
		this.removeBeetles();
		for (int i = 1; i < 11; i++)
		{
			UnityEngine.GameObject beetleClone = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.beetle, this.headBone.position, this.skinClone.transform.rotation);
			yield return new UnityEngine.WaitForSeconds(0.1f);
		}
	}

	public virtual void removeBoss()
	{
		this.removeBeetles();
		UnityEngine.Object.Destroy(this.skinClone);
		UnityEngine.Object.Destroy(this.gameObject);
		UnityEngine.Object.Destroy(this.hitClone);
	}

	public virtual void removeBeetles()
	{
		UnityEngine.GameObject[] beetles = UnityEngine.GameObject.FindGameObjectsWithTag("beetles");
		for (int i = 0; i < beetles.Length; i++)
		{
			UnityEngine.Object.Destroy(beetles[i]);
		}
	}

	public virtual void Main()
	{
	}
}
