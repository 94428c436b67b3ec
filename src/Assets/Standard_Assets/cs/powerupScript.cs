/*
 * Cycles one pickup among five scene positions: five seconds after it is hidden, it picks a random
 * kind, moves to a random position and shows that kind's renderers. If nobody collects it within
 * 20 seconds, it hides again. When the player touches it while shown, pending timers are cancelled
 * and any running shield or damage effect is ended. The new kind's effect is applied, scaled by
 * the setup level, and the next appearance is scheduled. pupNames, nameSounds and the children of
 * pups share the random pupId index, so they must stay in the same order.
 */
using UnityEngine;

[System.Serializable]
public class powerupScript : MonoBehaviour {

	public string[] pupNames;
	public AudioClip[] nameSounds;
	public AudioClip[] sounds;
	public GameObject glow;
	public GameObject pups;
	public Texture[] pupIcons;
	
	private UnityScript.Lang.Array posList;
	private GameObject pup;
	private bool showing;
	private setupScript defs;
	private ParticleSystem glowParts;
	private GameObject playerGo;
	private playerScript player;
	private int pupId;
	private string currentPup;
	private GameObject icon;

	public void Start () {
		GameObject defsGo = GameObject.FindWithTag("setup");
		defs = (setupScript) defsGo.GetComponent(typeof(setupScript));
		playerGo = GameObject.FindWithTag("Player");
		player = (playerScript) playerGo.GetComponent(typeof(playerScript));
		posList = makePosList();
		hidePup();
		Invoke ("showPup", 5);
	}

	public UnityScript.Lang.Array makePosList (){
		var locations = new UnityScript.Lang.Array(5);
		// Looks up scene objects named p1 to p5; if one is missing, reading its transform throws.
		for (var i = 0; i < 5; i++){
			GameObject locGo = GameObject.Find("p" + (i + 1));
			locations[i] = locGo.transform.position;
		}

		return locations;
	}

	public void OnTriggerEnter (Collider pick) {
		// A hidden pickup still has its collider, so this keeps it from being collected.
		if (!showing) return;
		if (pick.gameObject.name == "Player"){
			// Cancelling every timer leaves exactly one showPup pending after the pickup.
			CancelInvoke ("showPup");
			CancelInvoke ("cancelPup");
			CancelInvoke ("endPup");
			if (currentPup == "Shield" || currentPup == "Damage"){
				endPup();
			}
			hidePup();
			int level = 0;
			int add = 0;
			switch (pup.name){
				case "Health":
					level = System.Convert.ToInt32(defs.pupVals[0]);
					// Level 2 gives 30 + 8 = 38 life, capped at 100.
					add = 30 + level*4;
					player.life += add;
					if (player.life > 100) player.life = 100;
					playerGo.SendMessage("updateLife");
				break;
				
				case "Shield":
					playerGo.SendMessage("showShield");
					level = System.Convert.ToInt32(defs.pupVals[0]);
					add = 10 + level * 3;
					// Effect length in seconds, e.g. level 1 gives 13.
					Invoke("endPup", add);
				break;
				
				case "Damage":
					playerGo.SendMessage("doDamage");
					level = System.Convert.ToInt32(defs.pupVals[0]);
					add = 10 + level * 2;
					Invoke("endPup", add);
				break;
			}
			Invoke ("showPup", 5);
			audio.PlayOneShot (nameSounds[pupId]);
			defs.SendMessage("showMessage", pupNames[pupId]);
			// Remembered so the next pickup ends a timed effect still running.
			currentPup = pup.name;
		}
	}

	public void showPup () {
		// The integer Range excludes its upper bound, so pupId is 0 to Length - 1.
		pupId = Random.Range(0, pupNames.Length);
		transform.position = (Vector3) posList[Random.Range(0, posList.length)];
		int n = 0;
		foreach (Transform kind in pups.transform){
			if (n == pupId) pup = kind.gameObject;
			n++;
		}
		foreach (Component part in pup.GetComponentsInChildren(typeof(Renderer))){
			((Renderer) part).enabled = true;
		}
		showing = true;
		Invoke ("cancelPup", 20);
	}

	public void cancelPup () {
		hidePup();
		Invoke ("showPup", 5);
	}

	public void hidePup () {
		showing = false;
		foreach (Component part in pups.GetComponentsInChildren(typeof(Renderer))){
			((Renderer) part).enabled = false;
		}
	}

	public void endPup () {
		if (player.shield || player.damage){
			audio.PlayOneShot (sounds[0]);
		}
		playerGo.SendMessage("hidePup");
	}


}
