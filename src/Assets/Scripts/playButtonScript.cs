/*
 * A title-screen button whose behaviour depends on btype; hovering swaps textures. Releasing
 * "play" sets introScript.fin to start the intro fade-out, hides the shop, ad and social overlays,
 * then loads the start level two seconds later. "quit" exits and "multi" only logs.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

[Serializable]
public class playButtonScript : MonoBehaviour
{
	public Texture2D norm;
	
	public Texture2D over;
	
	public string btype;
	
	public GameObject iAds;
	
	public GameObject shop;
	
	public GameObject iOSNative;
	
	public GameObject adv;
		
	private introScript intro;
	
	public virtual void Start ()
	{
		GameObject ctrl = GameObject.Find("control");
		intro = ((introScript)(ctrl.GetComponent(typeof(introScript))));
	}
	
	public virtual void OnMouseEnter ()
	{
		guiTexture.texture = over;
	}
	
	public virtual void OnMouseExit ()
	{
		guiTexture.texture = norm;
	}
	
	public virtual IEnumerator OnMouseUp ()
	{
		if (btype == "play")
		{
			introScript.fin = true;
			shop.SendMessage("showShop", false);
			adv.SendMessage("closeAdv");
			iOSNative.SendMessage("showSoc", false);
			// The wait gives introScript's fade-out time to run before the scene changes.
			yield return new WaitForSeconds(2);
			Application.LoadLevel("start");
		}
		else
		{
			if (btype == "quit")
			{
				Application.Quit();
			}
			else if (btype == "multi")
			{
				print("multi pressed");
			}
		}
	}
}
