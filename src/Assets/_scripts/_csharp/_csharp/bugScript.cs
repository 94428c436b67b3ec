/*
 * Runs a flying bug enemy that hovers above the ground, wanders, chases and stings a target within
 * sight, and respawns at its marker after dying. This object is the rigidbody body, and a skin
 * clone follows it for visuals. The shared monster helper holds dead state, spawn count, shadow,
 * flash and skin visibility. The attack cycle is attack, then sting 1 s later, then endAttack 1.5
 * s after that, then coolDown 2 to 3 s later. hit lowers life and retargets the attacker. Death
 * hides the skin and schedules respawn for 5 s later.
 */
using System;
using Boo.Lang.Runtime;

[Serializable]
public class bugScript : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Appended to "b" to find the spawn marker and to "Bug" to name the skin clone.
	/// </summary>
	public int startPos;

	public UnityEngine.GameObject skinGo;

	public UnityEngine.GameObject splat;

	public UnityEngine.AudioClip[] sounds;

	public UnityEngine.Material[] materials;

	public int maxLife;

	public UnityEngine.GameObject shadow;

	[UnityEngine.HideInInspector]
	public monster Monster;

	public UnityEngine.GameObject skinClone;

	private UnityEngine.GameObject shadClone;

	private UnityEngine.GameObject transformer;

	private int life;

	private UnityEngine.GameObject playerGo;

	private UnityEngine.Vector3 startpos;

	private UnityEngine.GameObject targ;

	private UnityEngine.GameObject splatter;

	private float hoverHeight;

	private float bugHeight;

	private float targetHeight;

	/// <summary>
	/// Chase radius; an attack starts under 30% of it, which is 4.5 units.
	/// </summary>
	private int sight;

	private bool flapping;

	private bool attacking;

	private bool stinging;

	private bool coolOff;

	private int damage;

	private UnityEngine.GameObject googlePlay;

	public bugScript()
	{
		this.maxLife = 6;
		this.Monster = new monster();
		this.hoverHeight = 3f;
		this.sight = 15;
		this.damage = 2;
	}

	public virtual void Start()
	{
		this.startpos = UnityEngine.GameObject.Find(RuntimeServices.op_Addition("b", this.startPos)).transform.position;
		this.transform.position = this.startpos;
		this.transformer = UnityEngine.GameObject.Find("transformer");
		this.life = maxLife;
		this.skinClone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.skinGo, this.transform.position, this.transform.rotation));
		this.skinClone.name = RuntimeServices.op_Addition("Bug", this.startPos);
		if (setupScript.playMode == "mobile")
		{
			this.shadClone = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.shadow, this.transform.position, this.transform.rotation));
		}
		this.playerGo = UnityEngine.GameObject.FindWithTag("Player");
		this.googlePlay = UnityEngine.GameObject.Find("googlePlay");
		UnityEngine.GameObject setupGo = UnityEngine.GameObject.FindWithTag("setup");
		this.Monster.defs = ((setupScript)setupGo.GetComponent(typeof(setupScript)));
		this.targ = this.playerGo;
		UnityEngine.Physics.IgnoreCollision(this.collider, this.Monster.defs.cpuProxy.collider);
	}

	public virtual void Update()
	{
		if (setupScript.isPaused)
		{
			return;
		}
		// While checkState returns true, the body is pinned to its marker and stopped.
		if (this.Monster.checkState())
		{
			this.transform.position = UnityEngine.GameObject.Find(RuntimeServices.op_Addition("b", this.startPos)).transform.position;
			this.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		}
		else
		{
			if (setupScript.playMode == "mobile")
			{
				this.Monster.shadow(this.transform.position, this.shadClone);
			}
			UnityEngine.Vector3 direction = new UnityEngine.Vector3(0f, 0f, 0f);
			UnityEngine.Quaternion rotation = default(UnityEngine.Quaternion);
			int speed = 7;
			UnityEngine.Vector3 forward = this.skinClone.transform.forward;
			// With no target, distance defaults to 30, which is beyond sight, so the bug wanders.
			float distance = this.sight * 2;
			if (this.targ != null)
			{
				distance = UnityEngine.Vector3.Distance(this.targ.transform.position, this.transform.position);
			}
			UnityEngine.RaycastHit groundHit = default(UnityEngine.RaycastHit);
			if (!this.attacking)
			{
				// Hover control. Example: a target 2 units above the body makes targetHeight 5. A
				// ground distance of 6 pushes down with 20, 4.3 pushes up with 40, and anything
				// from 4.5 to 5 gets no force. A missed ray reads 0, so it pushes up.
				UnityEngine.Physics.Raycast(this.skinClone.transform.position, new UnityEngine.Vector3(0f, -1, 0f), out groundHit, 100f);
				this.bugHeight = groundHit.distance;
				this.targetHeight = this.hoverHeight;
				if (distance < this.sight)
				{
					this.targetHeight = this.targ.transform.position.y - this.transform.position.y + this.hoverHeight;
				}
				if (this.bugHeight > this.targetHeight)
				{
					this.rigidbody.AddForce(UnityEngine.Vector3.down * 20f);
				}
				if (this.bugHeight < this.targetHeight - 0.5f)
				{
					this.rigidbody.AddForce(UnityEngine.Vector3.up * 40f);
				}
			}
			this.skinClone.transform.position = UnityEngine.Vector3.Lerp(this.transform.position, this.skinClone.transform.position, UnityEngine.Time.deltaTime);
			if (distance < this.sight)
			{
				direction = this.targ.transform.position - this.transform.position;
				this.skinClone.animation["bugIdle"].speed = 1.3f;
				speed = 5;
			}
			else
			{
				this.skinClone.animation["bugIdle"].speed = 1f;
				this.transformer.transform.position = this.transform.position;
				// When something lies within sight ahead, the aim point is moved by -forward*10 in
				// the transformer's own local space and the skin turns toward it. With nothing
				// ahead, direction is zero and the heading is kept.
				if (UnityEngine.Physics.Raycast(this.skinClone.transform.position, forward, this.sight))
				{
					this.transformer.transform.Translate(-forward * 10f);
				}
				direction = this.transformer.transform.position - this.transform.position;
			}
			if (!this.attacking)
			{
				if (!(distance >= this.sight * 0.3f))
				{
					if (!this.coolOff)
					{
						this.attack();
					}
				}
			}
			if (direction != new UnityEngine.Vector3(0f, 0f, 0f))
			{
				rotation = UnityEngine.Quaternion.LookRotation(direction);
				this.skinClone.transform.rotation = UnityEngine.Quaternion.Slerp(this.skinClone.transform.rotation, rotation, UnityEngine.Time.deltaTime * 2f);
			}
			// During the 1 s wind-up, the body keeps the zero velocity set in attack, and no flap
			// starts.
			if (this.attacking && !this.stinging)
			{
				return;
			}
			if (this.stinging)
			{
				// The sting lunges along the skin's full forward, vertical part included.
				this.rigidbody.velocity = forward * 8f;
			}
			else
			{
				UnityEngine.Vector3 velocity = forward * speed;
				// Keeping the current vertical velocity leaves the hover forces in effect.
				velocity.y = this.rigidbody.velocity.y;
				this.rigidbody.velocity = velocity;
			}
			if (!this.flapping)
			{
				if (!this.attacking)
				{
					this.StartCoroutine_Auto(this.flap(speed));
				}
			}
		}
	}

	/// <summary>
	/// Both speeds passed in from Update (5 and 7) are above 4, so the flap interval there is 0.3
	/// s.
	/// </summary>
	public virtual System.Collections.IEnumerator flap(int spd)
	{
		this.flapping = true;
		float seconds = 0.6f;
		if (spd > 4)
		{
			seconds = 0.3f;
		}
		yield return new UnityEngine.WaitForSeconds(seconds);
		this.flapping = false;
		this.audio.PlayOneShot(this.sounds[0]);
		this.skinClone.animation.Play("bugIdle");
	}

	public virtual void attack()
	{
		this.attacking = true;
		this.audio.PlayOneShot(this.sounds[1]);
		this.skinClone.animation.Play("bugReady");
		this.skinClone.animation["bugReady"].speed = 2f;
		this.rigidbody.velocity = new UnityEngine.Vector3(0f, 0f, 0f);
		this.Invoke("sting", 1f);
	}

	public virtual void sting()
	{
		this.audio.PlayOneShot(this.sounds[5]);
		this.skinClone.animation.Play("bugAttack");
		this.stinging = true;
		this.Invoke("endAttack", 1.5f);
	}

	public virtual void endAttack()
	{
		this.attacking = false;
		this.stinging = false;
		this.skinClone.animation.Play("bugIdle");
		this.coolOff = true;
		// Random.Range with ints excludes 4, so the cooldown is 2 or 3 s.
		int seconds = UnityEngine.Random.Range(2, 4);
		this.Invoke("coolDown", seconds);
	}

	public virtual void coolDown()
	{
		this.coolOff = false;
	}

	/// <summary>
	/// Uses the same opts format that OnCollisionEnter sends. A non-player attacker becomes the
	/// target, and leaveAlone clears it 10 s later.
	/// </summary>
	public virtual void hit(UnityScript.Lang.Array opts)
	{
		if (this.Monster.dead)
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
		if (this.targ != this.playerGo)
		{
			this.Invoke("leaveAlone", 10f);
		}
		this.life -= dmg;
		this.StartCoroutine_Auto(this.flash());
		this.skinClone.animation.Play("bugHit");
		// On death the score gets 25 and the splat effect is destroyed after 2.5 s.
		if (this.life <= 0)
		{
			this.audio.PlayOneShot(this.sounds[4]);
			this.splatter = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(this.splat, this.transform.position, this.transform.rotation));
			UnityEngine.Object.Destroy(this.splatter, 2.5f);
			this.died();
			this.playerGo.SendMessage("setScore", 25);
		}
		else
		{
			this.audio.PlayOneShot(this.sounds[3]);
		}
	}

	public virtual void leaveAlone()
	{
		this.targ = null;
	}

	public virtual System.Collections.IEnumerator flash()
	{
		this.Monster.showFlash(this.skinClone, 2, this.materials, true);
		yield return new UnityEngine.WaitForSeconds(0.2f);
		this.Monster.showFlash(this.skinClone, 2, this.materials, false);
	}

	public virtual void showSkin(bool opt)
	{
		this.Monster.showSkin(this.skinClone, opt);
	}

	public virtual void died()
	{
		this.StartCoroutine_Auto(this.flash());
		this.Monster.died();
		this.StartCoroutine_Auto(this.Monster.defs.updateKills(this.skinClone));
		this.showSkin(false);
		this.Invoke("respawn", 5f);
		this.googlePlay.SendMessage("unlockAch", "YOUR_ACHIEVEMENT_ID");
	}

	/// <summary>
	/// Restores life and position; the skin reappears only while Monster.spawnCtr is above 0.
	/// </summary>
	public virtual void respawn()
	{
		this.Monster.dead = false;
		this.life = this.maxLife;
		this.transform.position = this.startpos;
		if (this.Monster.spawnCtr > 0)
		{
			this.showSkin(true);
		}
	}

	/// <summary>
	/// Touching anything during the wind-up or sting plays sounds[2]. Only objects tagged Player or
	/// Enemy get a hit message with this bug and 2 damage.
	/// </summary>
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		if (!this.attacking)
		{
			return;
		}
		this.audio.PlayOneShot(this.sounds[2]);
		if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "Enemy")
		{
			UnityScript.Lang.Array hitOpts = new UnityScript.Lang.Array();
			hitOpts.push(this.gameObject);
			hitOpts.push(this.damage);
			collision.gameObject.SendMessage("hit", hitOpts);
		}
	}

	public virtual void Main()
	{
	}
}
