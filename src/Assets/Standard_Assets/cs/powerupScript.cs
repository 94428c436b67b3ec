using UnityEngine;

[System.Serializable]
public partial class powerupScript : MonoBehaviour {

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

	public UnityScript.Lang.Array makePosList (){
		var locations = new UnityScript.Lang.Array(5);
		for (var i = 0; i < 5; i++){
			GameObject locGo = GameObject.Find("p" + (i + 1));
			locations[i] = locGo.transform.position;
		}

		return locations;
	}

	public void OnTriggerEnter (Collider pick) {
		if (!showing) return;
		if (pick.gameObject.name == "Player"){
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
					add = 30 + level*4;
					player.life += add;
					if (player.life > 100) player.life = 100;
					playerGo.SendMessage("updateLife");
				break;
				
				case "Shield":
					playerGo.SendMessage("showShield");
					level = System.Convert.ToInt32(defs.pupVals[0]);
					add = 10 + level * 3;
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
			currentPup = pup.name;
		}
	}

	public void endPup () {
		playerGo.SendMessage("hidePup");
		if (player.shield || player.damage){
			audio.PlayOneShot (sounds[0]);
		}
	}


}
