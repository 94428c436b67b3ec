/*
 * Sets a GUIText to the desktop or mobile message once at start, chosen by setupScript.playMode,
 * then shows it only while the game is paused and a play mode is set.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class typeText : MonoBehaviour
{
	public string mobileText;
	public string desktopText;
	
	private setupScript defs;	
	
	public void Start (
	)
	{
		// setup scripts
		GameObject defsGo = GameObject.FindWithTag("setup");
		defs = (setupScript) defsGo.GetComponent(typeof(setupScript));
		
		GUIText text = (GUIText) gameObject.GetComponent(typeof(GUIText));
		
		if(setupScript.playMode == "desktop" )
			text.text = desktopText;
		else
			text.text = mobileText;
	}
	
	public void Update (
	)
	{
		if( setupScript.gameState == "gamePaused" && !String.IsNullOrEmpty(setupScript.playMode) )
			gameObject.guiText.enabled = true;
		else
			gameObject.guiText.enabled = false;
	}
}
