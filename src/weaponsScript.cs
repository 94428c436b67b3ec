/*
 * Runs a timed weapon pickup: child models sit at scene markers named w1, w2 and so on, and one is
 * shown at a random marker, alternating hidden and shown every dur seconds through Invoke. The
 * weapons on offer grow with defs.wave, and the first show of a newly unlocked weapon starts a
 * message coroutine. When the Player touches a shown pickup, it is hidden, getGun is sent with the
 * weapon number, and the cycle restarts.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class weaponsScript : MonoBehaviour
{
	public String[] weaponNames;
	public AudioClip[] nameSounds;
	public GameObject glow;
	public GameObject popup;
	public AudioClip[] sounds;
	public GameObject radar;
	
	private UnityScript.Lang.Array posList;
	private GameObject wep;
	private bool showing = false; 
	private setupScript defs;
	private ParticleSystem glowParts;
	private GameObject playerGo;
	private int wepId;
	private Camera popupCam;
	private int dur = 25;		// duration
	private UnityScript.Lang.Array weps;
	private int sel;
	
	private bool showCam = true;
	
	public void Start (
	)
	{
		GameObject defsGo = GameObject.FindWithTag("setup");
		defs = (setupScript) defsGo.GetComponent(typeof(setupScript));
		playerGo = GameObject.FindWithTag("Player");
		posList = makePosList();
		
		weps = new UnityScript.Lang.Array(weaponNames.Length);	// the weapons known so far: one more each wave
		for(var w=0;w<weaponNames.Length;w++)
			weps[w] = w < defs.wave;
		
		hideWeapon();
		Invoke("showWeapon",dur);
	}
	
	public void showWeapon (
	)
	{
		// Highest weapon index unlocked for this wave: wave 3 with five names gives 2, and later
		// waves stay at the last weapon.
		sel = System.Math.Min(defs.wave, weaponNames.Length) - 1;
		if(!RuntimeServices.ToBool(weps[sel]))
			StartCoroutine(newWepMess());
		
		// Integer Random.Range excludes the upper bound, so wepId is any of 0..sel, and the pickup
		// moves to that weapon's marker.
		wepId = UnityEngine.Random.Range(0, sel + 1);
		transform.position = (Vector3) posList[wepId];
		
		var n = 0;
		// The model is the child at position wepId, so child order must match weaponNames and the
		// marker order.
		foreach(Transform model in transform)
		{
			if(n == wepId)
				wep = model.gameObject;
			n++;
		}
		foreach(Component part in wep.GetComponentsInChildren(typeof(Renderer)))
			((Renderer) part).enabled = true;
		
		showing = true;
		weaponSound(true);
		// Visible for dur seconds, then hidden for dur before the next show.
		Invoke("hideWeapon",dur);
		Invoke("showWeapon",dur*2);
	}
	
	public void hideWeapon (
	)
	{
		// The hide sound plays only when a shown pickup disappears, not for the first hide in
		// Start.
		if(showing)
			weaponSound(false);
		showing = false;
		foreach(Component part in GetComponentsInChildren(typeof(Renderer)))
			((Renderer) part).enabled = false;
	}
	
	public UnityScript.Lang.Array makePosList (
	)
	{
		UnityScript.Lang.Array pList = new UnityScript.Lang.Array(weaponNames.Length);
		
		for(var w=0;w<weaponNames.Length;w++)
		{
			var wGo = GameObject.Find("w"+ (w+1));	// position objects are numbered from 1
			pList[w] = wGo.transform.position;
		}
		
		return pList;
	}
	
	public void weaponSound (
		System.Object opt
	)
	{
		if( setupScript.gameState != "playGame" )
			return;
		
		if(RuntimeServices.ToBool(opt))
			audio.PlayOneShot(sounds[0]);
		else
			audio.PlayOneShot(sounds[1]);
	}
	
	public void OnTriggerEnter (
		Collider pick
	)
	{
		if(showing == false)
			return;
		
		if(pick.gameObject.name == "Player")
		{
			CancelInvoke("showWeapon");
			CancelInvoke("hideWeapon");
			hideWeapon();
			
			// getGun receives a weapon number counted from 1.
			playerGo.SendMessage("getGun",wepId+1);
			
			Invoke("showWeapon",dur);		
			
			audio.PlayOneShot(nameSounds[wepId]);
			defs.SendMessage("showMessage",weaponNames[wepId]);
		}
	}
	
	public IEnumerator newWepMess (
	)
	{		
		if( setupScript.gameState == "gameOver" )
			yield break;
		
		if ( setupScript.gameState != "playGame" || defs.mess.enabled == true ) 	// retry later unless playing with no message shown
		{
			Invoke("newWepMess",2);
			yield break;
		}
		
		// Marked as known before the waits, so showWeapon calls made during them do not start the
		// message again.
		weps[sel] = true;
		
		yield return new WaitForSeconds(2);
		
		defs.SendMessage("showMessage","New Weapon");
		
		audio.PlayOneShot(sounds[3]);
		
		yield return new WaitForSeconds(2.5f);
		
		defs.SendMessage("showMessage",weaponNames[sel]);
		
		audio.PlayOneShot(nameSounds[sel]);
	}
}
