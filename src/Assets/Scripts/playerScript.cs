/*
 * First-person player controller for the game scene. Each frame it reads the global game state
 * from setupScript and drives the held gun's animations, footsteps, firing and a field-of-view
 * zoom. Other objects reach it by messages such as slapped, hit, showShield, doDamage, hidePup and
 * setScore, with arguments packed in UnityScript arrays. getGun caches gunSkin, hands, barrel and
 * gflash, which most later methods use, so it must run (Start calls it) before Update. Death is
 * handled in updateLife, which ends the game and stops further updates.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class playerScript : MonoBehaviour
{
	public AudioClip jumpSound;
	
	public AudioClip leftFootSound;
	
	public AudioClip rightFootSound;
	
	public AudioClip leftHardSound;
	
	public AudioClip rightHardSound;
	
	public AudioClip pdown;
	
	public AudioClip[] playerSounds;
	
	public GameObject[] crossHair;
	
	public GameObject blood;
	
	public GameObject lifeGo;
	
	[HideInInspector]
	public int life = 100;
	
	/// <summary>
	/// Maps a gun id to the child index of its model under playerGun.
	/// </summary>
	public int[] gunIds;
	
	[HideInInspector]
	public bool switching;
	
	public GameObject gunLightGo;
	
	public Camera cutCam;
	
	[HideInInspector]
	public int gunId;
	
	[HideInInspector]
	public bool shootButton;
	
	[HideInInspector]
	public bool damage;
	
	[HideInInspector]
	public int score;
	
	[HideInInspector]
	public float hits;
	
	[HideInInspector]
	public float misses;
	
	[HideInInspector]
	public bool shield;
	
	public Texture[] gunTextures;
	
	public Camera playerCam;
	
	public GameObject scoreUI;
	
	[HideInInspector]
	public bool onFloor;
	
	private float speed;
	
	private GameObject gun;
	
	private GameObject gunSkin;
	
	private GameObject hands;
	
	private CharacterController charCtr;
	
	private setupScript defs;
	
	private Light gunLight;
	
	private bool jumping;
	
	private bool stepping;
	
	private float stepTime;
	
	private bool isSlapped;
	
	private Vector3 slapDir;
	
	/// <summary>
	/// Makes hidePlayer run once per cutscene; endCutscene clears it.
	/// </summary>
	private bool switchedState;
	
	private bool died;
	
	private GameObject barrel;
	
	private GameObject gflash;
	
	private int slapDamage;
	
	private bool zooming;
	
	private GUIText scoreText;
	
	/// <summary>
	/// Resting field of view that unzoom returns to.
	/// </summary>
	private float fov = 45f;
	
	private bool showBest;
		
	public virtual void Start ()
	{
		speed = 0;
		charCtr = ((CharacterController)(GetComponent(typeof(CharacterController))));
		gunLight = ((Light)(gunLightGo.GetComponent(typeof(Light))));
		gunLight.intensity = 0.45f;
		GameObject setupGo = GameObject.FindWithTag("setup");
		defs = ((setupScript)(setupGo.GetComponent(typeof(setupScript))));
		gunId = defs.playerGun;
		gun = GameObject.Find("Main Camera/playerGun");
		getGun(gunId);
		// Player and cpuProxy layers never collide.
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Player"), LayerMask.NameToLayer("cpuProxy"), true);
		scoreText = ((GUIText)(scoreUI.GetComponent(typeof(GUIText))));
	}
	
	public virtual void getGun (int id)
	{
		gunId = id;
		int n = 0;
		// Shows only the child whose index equals gunIds[id] and keeps it as gunSkin. hands,
		// barrel and gflash are then found by name inside it, so each gun model needs those three
		// transforms.
		foreach (Transform model in gun.transform)
		{
			if (n == gunIds[id])
				gunSkin = model.gameObject;
			hideGun(n, n == gunIds[id]);
			n++;
		}
		monster parts = new monster();
		hands = parts.getBone(gunSkin, "hands").gameObject;
		barrel = parts.getBone(gunSkin, "barrel").gameObject;
		gflash = parts.getBone(gunSkin, "gflash").gameObject;
		// switching stays true until setAnim finds the switch animation finished.
		gunSkin.animation.Play("switch");
		switching = true;
	}
	
	public virtual void hideGun (int n, bool opt)
	{
		int m = 0;
		foreach (Transform model in gun.transform)
		{
			if (m == n)
				foreach (Component part in model.GetComponentsInChildren(typeof(Renderer)))
					((Renderer)part).enabled = opt;
			m++;
		}
	}
	
	public virtual void hidePlayer ()
	{
		// Only the models at child indices 1 and 2 are hidden here.
		for (int n = 1; n < 3; n++) hideGun(n, false);
		sights(false);
		disableController();
	}
	
	public virtual void disableController ()
	{
		charCtr.enabled = false;
		((smoothMouse)GetComponent(typeof(smoothMouse))).enabled = false;
		GameObject mainCamera = GameObject.Find("Main Camera");
		if (mainCamera == null)
		{
			return;
		}
		((smoothMouse)mainCamera.GetComponent(typeof(smoothMouse))).enabled = false;
	}
	
	public virtual void sights (bool opt)
	{
		crossHair[0].guiTexture.enabled = opt;
		crossHair[1].guiTexture.enabled = opt;
	}
	
	public virtual void showPlayer ()
	{
		getGun(gunId);
		sights(true);
		enableController();
	}
	
	public virtual void enableController ()
	{
		charCtr.enabled = true;
		((smoothMouse)GetComponent(typeof(smoothMouse))).enabled = true;
		GameObject mainCamera = GameObject.Find("Main Camera");
		((smoothMouse)mainCamera.GetComponent(typeof(smoothMouse))).enabled = true;
	}
	
	public virtual void Update ()
	{
		// onFloor is refreshed before the death check, so it stays current after death.
		onFloor = charCtr.isGrounded;
		if (died)
			return;
		// The player is hidden on the first cutscene frame only; Update then returns every frame
		// until the state changes.
		if ((setupScript.gameState == "cutscene") && !switchedState)
		{
			hidePlayer();
			switchedState = true;
		}
		if (setupScript.gameState == "cutscene")
			return;
		if (isSlapped)
		{
			// While slapped, normal movement handling is replaced by a push of 4 units per second
			// along slapDir; SimpleMove also applies gravity.
			Vector3 v = slapDir * 4;
			charCtr.SimpleMove(v);
		}
		else
		{
			speed = charCtr.velocity.magnitude;
			setAnim();
		}
		// Falling below y = -34 kills the player.
		if (transform.position.y < -34f)
		{
			life = 0;
			updateLife();
		}
		// Only gun 4 zooms; unzoom widens the view again once zooming has lapsed.
		if (gunId == 4)
		{
			zoom();
			if (!zooming)
				unzoom();
		}
		else
			unzoom();
	}
	
	public virtual void zoom ()
	{
		if (setupScript.gameState != "playGame")
			return;
		bool tgt = false;
		float maxZoom = 25;
		RaycastHit hit = new RaycastHit();
		// The ray runs up to 100 units along the gun model's negative forward axis.
		Physics.Raycast(gunSkin.transform.position, -gunSkin.transform.forward, out hit, 100);
		if (hit.collider != null && hit.collider.tag == "Enemy")
			tgt = true;
		if (tgt)
		{
			// Narrows at 140 degrees per second while above 25, so 45 to 25 takes about 0.14 s;
			// the last frame can step slightly below 25.
			if (playerCam.fieldOfView > maxZoom)
				playerCam.fieldOfView = playerCam.fieldOfView - 140 * Time.deltaTime;
			zooming = true;
			CancelInvoke("nozoom");
		}
		else if (zooming)
		{
			// With the target lost, zooming clears half a second later, holding the zoom briefly;
			// reacquiring a target cancels the pending call.
			Invoke("nozoom", 0.5f);
		}
	}
	
	public virtual void nozoom ()
	{
		zooming = false;
	}
	
	public virtual void unzoom ()
	{
		// Widens at 80 degrees per second, then snaps to fov; from 25 this takes 0.25 s.
		if (playerCam.fieldOfView < fov)
			playerCam.fieldOfView = playerCam.fieldOfView + 80 * Time.deltaTime;
		else
			playerCam.fieldOfView = fov;
	}
	
	public virtual void endCutscene ()
	{
		switchedState = false;
		showPlayer();
	}
	
	public virtual void steps ()
	{
		if (setupScript.gameState == "cutScene")
			return;
		stepTime += Time.deltaTime;
		// Faster movement shortens the gap between steps: speed 5 gives 0.8 s, and speed 10 or
		// more hits the 0.3 s floor.
		float interval = 1.3f - speed * 0.1f;
		if (interval < 0.3f)
			interval = 0.3f;
		bool hard = true;
		RaycastHit hit = new RaycastHit();
		// A surface named part1:sndProxy within 1 unit below clears hard, which picks the other
		// clip of each foot pair.
		if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hit, 1))
		{
			if (hit.transform.name == "part1:sndProxy")
				hard = false;
		}
		if (stepTime > interval)
		{
			if (stepping)
				if (hard)
					audio.PlayOneShot(leftFootSound);
				else
					audio.PlayOneShot(leftHardSound);
			else
				if (hard)
					audio.PlayOneShot(rightFootSound);
				else
					audio.PlayOneShot(rightHardSound);
			// Alternates feet and restarts the timer.
			stepping = !stepping;
			stepTime = 0;
		}
	}
	
	public virtual void setAnim ()
	{
		// The switch and load animations, and the shoot animation for guns above 1, run to
		// completion before switching is cleared or other animations start.
		if (gunSkin.animation.IsPlaying("switch"))
			return;
		if (gunSkin.animation.IsPlaying("load"))
			return;
		if (gunId > 1 && gunSkin.animation.IsPlaying("shoot"))
			return;
		switching = false;
		if (charCtr.isGrounded)
		{
			jumping = false;
			// While the cutscene camera is inactive, holding fire (left mouse on desktop,
			// shootButton otherwise) sends shoot with the barrel transform and skips idle/walk
			// that frame. When paused it still skips them but doesn't fire.
			if (!((cutCam.camera).active))
				if (setupScript.playMode == "desktop")
				{
					if (Input.GetMouseButton(0))
					{
						if (!setupScript.isPaused)
							gunSkin.SendMessage("shoot", barrel);
						return;
					}
				}
				else
				{
					if (shootButton)
					{
						if (!setupScript.isPaused)
							gunSkin.SendMessage("shoot", barrel);
						return;
					}
				}
			if (speed < .1f)
				gunSkin.animation.CrossFade("idle", 0.15f);
			else
			{
				steps();
				gunSkin.animation.CrossFade("walk", 0.15f);
			}
		}
		else
		{
			// Ground within 1 unit below suppresses the jump animation, so short drops don't
			// trigger it.
			if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), 1))
				return;
			gunSkin.animation.CrossFade("jump", 0.2f);
			jumping = true;
		}
	}
	
	public virtual void startSlap ()
	{
		isSlapped = true;
		// The push and its one-second timer always start; the shield blocks only the damage, blood
		// and sound.
		gunSkin.animation.PlayQueued("blasted", QueueMode.PlayNow);
		Invoke("endSlap", 1);
		if (shield)
			return;
		blood.SendMessage("isHit");
		life = life - slapDamage;
		updateLife();
		audio.PlayOneShot(playerSounds[3]);
	}
	
	/// <summary>
	/// opts must hold a Vector3 direction at 0 and an int damage at 1.
	/// </summary>
	public virtual void slapped (UnityScript.Lang.Array opts)
	{
		slapDir = (Vector3)opts[0];
		slapDamage = RuntimeServices.UnboxInt32(opts[1]);
		startSlap();
	}
	
	public virtual void endSlap ()
	{
		isSlapped = false;
	}
	
	public virtual void hit (UnityScript.Lang.Array opts)
	{
		if (shield || setupScript.gameState != "playGame")
			return;
		// Expects the attacker GameObject at 0 and an int damage at 1.
		GameObject monster = (GameObject)opts[0];
		int hitDamage = RuntimeServices.UnboxInt32(opts[1]);
		blood.SendMessage("isHit");
		// Integer Range excludes its upper bound, so clip 0 or 1 plays. Clip 3 is used for slaps
		// and death, so playerSounds needs at least 4 entries.
		int soundNum = UnityEngine.Random.Range(0, 2);
		audio.PlayOneShot(playerSounds[soundNum]);
		life = life - hitDamage;
		updateLife();
	}
	
	public virtual void updateLife ()
	{
		// The label updates even when paused, but death is processed only while unpaused; life can
		// drop below 0 and is shown as such.
		lifeGo.guiText.text = life + "%";
		if (setupScript.isPaused)
			return;
		if (life <= 0)
		{
			audio.PlayOneShot(playerSounds[3]);
			died = true;
			gunSkin.animation.PlayQueued("blasted", QueueMode.PlayNow);
			blood.SendMessage("isDead");
			setupScript.gameState = "gameOver";
			defs.SendMessage("endGame");
			disableController();
			GameObject gp = GameObject.Find("googlePlay");
			gp.SendMessage("postScore", score);
		}
	}
	
	public virtual void showShield ()
	{
		// Tints gun and hands green; while shield is set, hits are ignored and slaps deal no
		// damage.
		shield = true;
		((((SkinnedMeshRenderer)(gunSkin.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).material).color = Color.green;
		((((SkinnedMeshRenderer)(hands.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).material).color = Color.green;
	}
	
	public virtual void hidePup ()
	{
		if (gunSkin == null)
			return;
		// The power-down sound plays only if a shield or damage boost was active; both flags are
		// then cleared and the tints reset to white.
		if (shield || damage)
			audio.PlayOneShot(pdown);
		shield = false;
		damage = false;
		((((SkinnedMeshRenderer)(gunSkin.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).material).color = Color.white;
		((((SkinnedMeshRenderer)(hands.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).material).color = Color.white;
	}
	
	public virtual void doDamage ()
	{
		damage = true;
		((((SkinnedMeshRenderer)(gunSkin.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).material).color = Color.red;
		((((SkinnedMeshRenderer)(hands.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).material).color = Color.red;
	}
	
	public virtual void setScore (int pts)
	{
		score += pts;
		string outs = score.ToString();
		string zout = null;
		// Left-pads the total with zeros to 6 digits, so 42 becomes 000042. At 7 or more digits
		// zout stays null, and concatenating it adds nothing.
		if (outs.Length < 7)
		{
			zout = string.Empty;
			for (int n = outs.Length; n < 6; n++) zout = zout + "0";
		}
		outs = zout + outs;
		scoreText.text = outs;
	}
}
