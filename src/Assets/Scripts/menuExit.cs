/*
 * Works as a hover-highlighted button: it shows the over texture while the pointer is over it,
 * restores norm when it leaves, and loads the scene named menu on release.
 */
using System;
using UnityEngine;

[Serializable]
public class menuExit : MonoBehaviour
{
	public Texture2D norm;
	
	public Texture2D over;
	
	public virtual void Start ()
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
		Application.LoadLevel("menu");
	}
}
