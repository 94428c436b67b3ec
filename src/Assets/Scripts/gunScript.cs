/*
 * Fires a player bullet from the barrel unless the shoot clip is still playing. The damage is the
 * gun's entry, raised per dmgVals level and doubled by the Player's damage flag; it is passed
 * through bulletScript's static fields, which must be set before Instantiate.
 */
using System;
using UnityEngine;

[Serializable]
public class gunScript : MonoBehaviour
{
	public GameObject bullet;
	
	public int[] damage;	// by gun id
	
	public virtual void shoot (GameObject barrel)
	{
		if (animation.IsPlaying("shoot"))
			return;
		GameObject playerGo = GameObject.FindWithTag("Player");
		playerScript player = ((playerScript)(playerGo.GetComponent(typeof(playerScript))));
		setupScript defs = ((setupScript)(GameObject.FindWithTag("setup").GetComponent(typeof(setupScript))));
		animation.Play("shoot");
		// Each level adds 20%: gun 2 at level 2 gives 6 * 1.4 = 8.4, or 16.8 doubled, which rounds
		// to 17.
		float dmg = damage[player.gunId] * (1 + Convert.ToInt32(defs.dmgVals[player.gunId - 1]) * 0.2f);
		if (player.damage)
			dmg = dmg * 2;
		bulletScript.shooter = playerGo;
		bulletScript.damage = Mathf.RoundToInt(dmg);
		Instantiate(bullet, barrel.transform.position, barrel.transform.rotation);
	}
}
