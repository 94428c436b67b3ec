/*
 * Sends toggleShop to the shop when the left mouse button is pressed inside a screen rectangle,
 * taken from the GUI texture at start and replaceable through updateRect.
 */
using System;
using UnityEngine;

[Serializable]
public class customizeButtonSccript : MonoBehaviour
{
	public GameObject shop;
	
	private Rect rect;

    public virtual void Start()
    {
        rect = guiTexture.GetScreenRect();
    }

    public virtual void updateRect(Rect rc)
	{
		rect = rc;
	}

    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
            shop.SendMessage("toggleShop");
    }

    public virtual void Main()
    {
    }
}
