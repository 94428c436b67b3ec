/*
 * A plain data object, not a component, holding one enemy's spawn bookkeeping: type, spawn point
 * id and remaining respawns. It also carries helpers for scripts that drive monsters: toggling
 * skinned renderers, swapping flash materials, placing a ground shadow and finding bones by name.
 * Wave number and creeper spawn rotation come from the setupScript in defs, which must be assigned
 * before getRespawns or getStartPos is called.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class monster
{
	public setupScript defs;
	
	public bool isActive;
	
	public bool dead;
	
	public int spawnCtr;
	
	public int respawns;
	
	public string type;
	
	public int posId;
	
	public virtual void registerMonster (string typ, int pos)
	{
		type = typ;
		posId = pos;
	}
	
	public virtual bool checkState ()
	{
		// True when the monster needs no update: the game is waiting, it is dead, or it has no
		// spawns left.
		return setupScript.gameState == "waiting" || dead || spawnCtr == 0;
	}
	
	public virtual void showSkin (GameObject go, bool opt)
	{
		if (go == null)
			return;
		int m = 0;
		Component[] renderers = go.GetComponentsInChildren(typeof(SkinnedMeshRenderer));
		for (int count = renderers.Length; m < count; m++)
			((SkinnedMeshRenderer)renderers[m]).enabled = opt;
	}
	
	public virtual void showFlash (GameObject go, int lay, UnityScript.Lang.Array mats, bool opt)
	{
		// The material array is edited at slot lay and then assigned back as a whole. opt true
		// puts mats[1] in that slot, and false puts mats[0].
		UnityScript.Lang.Array localMats = ((SkinnedMeshRenderer)(go.GetComponentInChildren(typeof(SkinnedMeshRenderer)))).materials;
		if (opt)
			localMats[lay] = mats[1];
		else
			localMats[lay] = mats[0];
		(((SkinnedMeshRenderer)(go.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).materials = ((Material[])(localMats.ToBuiltin(typeof(Material))));
	}
	
	public virtual void getRespawns ()
	{
		if (defs.wave < 8)
		{
			// Example: wave 3 gives round(2.4) = 2 and wave 5 gives round(4.8) = 5. Waves 1 and 2
			// give 0 and 1, both raised to 1.
			respawns = Mathf.RoundToInt((defs.wave - 1) * 1.2f);
			if (respawns < 2)
				respawns = 1;
		}
		else
			respawns = 1;
		spawnCtr = respawns;
	}
	
	public virtual void died ()
	{
		dead = true;
		// spawnCtr reaches 0 after respawns deaths, from which point checkState reports true.
		spawnCtr--;
	}
	
	public virtual Transform getBone (GameObject go, string nm)
	{
		Component[] children = go.GetComponentsInChildren(typeof(Transform));
		int m = 0;
		for (int count = children.Length; m < count; m++)
			if (((Transform)children[m]).name == nm)
				return (Transform)children[m];
		return null;
	}
	
	public virtual void shadow (Vector3 pos, GameObject shad)
	{
		if (setupScript.playMode == "desktop")
			return;
		RaycastHit hit = new RaycastHit();
		// Casts 100 units straight down, then lays the shadow on the hit point, turned to match
		// the surface normal and nudged 0.1 units along its local z.
		Physics.Raycast(pos, new Vector3(0, -1, 0), out hit, 100);
		shad.transform.position = hit.point;
		shad.transform.rotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
		shad.transform.Rotate(new Vector3(90, 0, 0));
		shad.transform.Translate(new Vector3(0, 0, -0.1f));
	}
	
	public virtual Vector3 getStartPos (string nm)
	{
		Vector3 startPos;
		// Wave 8 spawns at the world origin and skips the scene lookup.
		if (defs.wave == 8)
			startPos = new Vector3(0, 0, 0);
		else
		{
			GameObject tgt = GameObject.Find(nm + posId);
			Vector3 pos = tgt.transform.position;
			// Creepers ignore posId and advance the shared defs.creeperPos counter, wrapping to 1
			// past creeperPosMax. With a max of 3, successive creepers use points 1, 2, 3, 1, ...
			// found as nm plus that number.
			if (type == "creeper")
			{
				defs.creeperPos = defs.creeperPos + 1;
				if (defs.creeperPos > defs.creeperPosMax)
					defs.creeperPos = 1;
				tgt = GameObject.Find(nm + defs.creeperPos);
				pos = tgt.transform.position;
			}
			startPos = pos;
		}
		return startPos;
	}
}
