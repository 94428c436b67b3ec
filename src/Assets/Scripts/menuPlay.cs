/*
 * Works as a hover-highlighted button that, on release, resumes play: it re-enables the Player's
 * controller and sights, clears setupScript's static pause flag, restores normal time scale, and
 * asks the setup object to hide its menu.
 */
using System;
using UnityEngine;

[Serializable]
public class menuPlay : MonoBehaviour
{
	public Texture2D norm;
	
	public Texture2D over;
	
	private setupScript defs;
	
	public virtual void Start ()
	{
		GameObject setupGo = GameObject.FindWithTag("setup");
		// defs is only assigned here, so unPause relies on Start having run; with no object tagged
		// setup, setupGo is null and this line throws.
		defs = ((setupScript)(setupGo.GetComponent(typeof(setupScript))));
	}
	
	public virtual void Update ()
	{
	}
	
	public virtual void OnMouseEnter ()
	{
		guiTexture.texture = over;
	}
	
	public virtual void OnMouseExit ()
	{
		guiTexture.texture = norm;
	}
	
	public virtual void OnMouseUp ()
	{
		unPause();
	}
	
	public virtual void unPause ()
	{
		GameObject player = GameObject.FindWithTag("Player");
		player.SendMessage("enableController");
		setupScript.isPaused = false;
		Time.timeScale = 1f;
		defs.SendMessage("showMenu", false);
		player.SendMessage("sights", true);
	}
}
