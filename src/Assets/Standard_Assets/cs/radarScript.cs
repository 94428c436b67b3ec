/*
 * Runs a corner minimap. Start sizes the camera's viewport, moves the HUD and, one second later,
 * makeDots spawns one marker per entry in the setup object's enemy list. Each frame while the game
 * state is playGame or waiting, every marker is moved onto its enemy; in any other state the
 * camera is switched off. Calling unReady and then makeDots destroys the markers and rebuilds
 * them.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class radarScript : MonoBehaviour {

	public GameObject radarDot;
	public GameObject hud;
	private Camera map;
	private setupScript defs;
	private ArrayList dots;
	private bool ready;

	private Vector3 oldPos;
	private Vector3 dotPos;

	public void Start () {
		map = gameObject.GetComponent<Camera>();
		// Margins scale with a 1024-pixel reference width, so at 2048 wide the 133-pixel inset
		// becomes 266.
		var scale = Screen.width / 1024f;
		map.pixelRect = new Rect(Screen.width - 133 * scale, Screen.height - 133*scale, Screen.width - 5 *scale, Screen.height - 5 *scale);
		// HUD x and y are fractions of the screen; at 1024 wide, dx is (1024 - 120) / 1024, about
		// 0.88.
		var dx = (Screen.width - 120f*scale)/Screen.width;
		Vector3 hudPos = hud.transform.position;
		hudPos.x = dx;
		hud.transform.position = hudPos;
		var dy = (Screen.height - 190f*scale)/ Screen.height;
		hudPos = hud.transform.position;
		hudPos.y = dy;
		hud.transform.position = hudPos;
		map.enabled = false;
		GameObject gameSet = GameObject.FindWithTag ("setup");
		defs = gameSet.GetComponent<setupScript>();
		dots = new ArrayList();
		Invoke("makeDots", 1);
	}

	public void makeDots () {
		int i;
		GameObject dot;
		if (dots.Count > 0){
			for (i = 0; i < dots.Count; i++){
				dot = dots[i] as GameObject;
				Destroy (dot);
			}
		} 
		if (!ready){
			dots = new ArrayList();
			for (i = 0; i < defs.enemyList.Count; i++){
				GameObject newDot = Instantiate (radarDot, transform.position, transform.rotation) as GameObject;
				print (newDot.name);
				dots.Add (newDot);
			}
			print ("radar setup");
			ready = true;		
		}
	}

	public void unReady () {
		ready = false;
	}

	public void Update () {
		if (!ready) return;
		if (setupScript.gameState == "playGame" || setupScript.gameState == "waiting"){
			map.enabled = true;
		} else {
			map.enabled = false;
			return;
		}
		StartCoroutine(updateRadar());
	}

	public IEnumerator updateRadar () {
		// Markers and enemies are paired by index, the loop stops at the shorter list, and
		// destroyed entries are skipped.
		for (int i = 0; i < dots.Count && i < defs.enemyList.Count; i++){
			GameObject dot = dots[i] as GameObject;
			GameObject enemy = defs.enemyList[i] as GameObject;
			if (dot == null || enemy == null) continue;
			dotPos = enemy.transform.position;
			dot.transform.position = dotPos;
		}
		yield break;
	}

}
