/*
 * Scales a GUI texture by screen width over a 1024-pixel reference and places it by the alignment
 * flags, or about its original centre with onlyScale. Its screen rect is stored for Update, which
 * opens the chosen link on a left click inside it.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class uiScalerScript : MonoBehaviour
{
	public int offsx;
	public int offsy;
	public bool onlyScale;
	public bool leftAlign = true;
	public bool topAlign = true;
	public bool center;
	public bool updateRect;
	public String[] link;
	
	private float scaler;
	private Rect rect;
	
	public void Start (
	)
	{		
		// Float division keeps fractions: a 2048-wide screen gives 2, so a 256-pixel texture
		// becomes 512 and an offset of 10 becomes 20.
		scaler = Screen.width / 1024.0F;
		
		var origW = gameObject.guiTexture.texture.width;
		var origH = gameObject.guiTexture.texture.height;
		
		var sizeW = gameObject.guiTexture.texture.width * scaler;
		var sizeH = gameObject.guiTexture.texture.height * scaler;
		
		offsx = (int)(offsx * scaler);
		offsy = (int)(offsy * scaler);
		
		Rect inset = gameObject.guiTexture.pixelInset;
		inset.width = sizeW;
		inset.height = sizeH;
		gameObject.guiTexture.pixelInset = inset;
		
		if(onlyScale)
		{
			// Shifting back by half the size growth keeps the texture centred where it was before
			// scaling.
			inset.x = (inset.x - ((sizeW - origW)/2)) + offsx;
			inset.y = (inset.y - ((sizeH - origH)/2)) + offsy;
		}
		else
		{
			if(topAlign)
				inset.y = (Screen.height - sizeH) - offsy;
			else
				inset.y = offsy;
			
			if(leftAlign)
				inset.x = offsx;
			else
				inset.x = (Screen.width - sizeW) - offsx;
			
			if(center)
				inset.x = (Screen.width/2) - (sizeW/2);
		}
		
		gameObject.guiTexture.pixelInset = inset;
		
		rect = gameObject.guiTexture.GetScreenRect();
		
		if(updateRect)
			gameObject.SendMessage("updateRect",rect);
	}
	
	public void Update (
	)
	{
		if( link.Length == 0 )
			return;
		
		String lnk = null;
		
		// A single entry is used directly; with more, the second entry is opened and the first is
		// ignored.
		if(link.Length == 1)
			lnk = link[0];
		else
			lnk = link[1];
		
		if ( Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition)){
			
			Application.OpenURL(lnk);
		}
	}
}
