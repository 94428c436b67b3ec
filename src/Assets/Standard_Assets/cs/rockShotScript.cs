/*
 * A rock projectile: it disables Spew-layer collisions with three layers, then ignores its shooter
 * and launches. A hit on the player sends a single hit message carrying the rock and its damage.
 * Other hits play a sound and spawn dust. Either way the rock is destroyed after life seconds.
 */
using UnityEngine;
using System;

[System.Serializable]
public class rockShotScript : MonoBehaviour {

	public AudioClip hitSound;
	public GameObject dust;
	[HideInInspector]
	public GameObject shooter;
	public int damage;

	private Vector3 fwd;
	private float life = 5;
	private GameObject dustClone;
	private bool hitPlayer;

	public void Start () {
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Spew"), LayerMask.NameToLayer("cpuProxy"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Spew"), LayerMask.NameToLayer("wormMouth"), true);
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Spew"), LayerMask.NameToLayer("wormProxy"), true);
		// Without a shooter the rock is never launched and ignores collisions.
		if (shooter == null) return;
		Physics.IgnoreCollision (shooter.collider, collider);
		audio.pitch = UnityEngine.Random.Range(0.5f, 2.5f);
		
		fwd = transform.forward;
		transform.localScale = new Vector3(5,5,5);
		// Backward 25 along forward, plus 5 upward.
		rigidbody.velocity = fwd * -25 + -Vector3.down*5;
	}

	public void OnCollisionEnter (Collision collision) {
		if (shooter == null) return;
		if (collision.gameObject.tag == "Player" && !hitPlayer){
			hitPlayer = true;
			var args = new UnityScript.Lang.Array();
			args.push(gameObject);
			args.push(damage);
			collision.gameObject.SendMessage("hit", args);
		} else {
			AudioSource.PlayClipAtPoint(hitSound, transform.position);
			dustClone = Instantiate (dust, transform.position, transform.rotation) as GameObject;
		}
		Destroy (gameObject, life);
		
	}

}
