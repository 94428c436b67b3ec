/*
 * Measures pitch between two transforms: a helper object found in Start is placed at their height
 * difference and distance ahead of the origin, and this object is aimed at it. Axes other than "x"
 * return 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class transScript : MonoBehaviour
{
	private GameObject targ;
	
	public void Start (
	)
	{
		targ = GameObject.Find("transTarg");
	}
	
	public float getAngle (
		Transform transA,
		Transform transB,
		String ax
	)
	{
		transform.position = new Vector3(0,0,0);
		transform.rotation = Quaternion.identity;
		targ.transform.position = new Vector3(0,0,0);
		var dist = Vector3.Distance(transA.position, transB.position);
		
		switch (ax)
		{
			case "x":
				var ydiff = transA.position.y - transB.position.y;
				
				targ.transform.Translate( new Vector3(0,ydiff,dist) );
				transform.LookAt(targ.transform);
				
				var angX = transform.eulerAngles.x;
				
				// eulerAngles.x runs 0 to 360, so 350 becomes -10, while 300 becomes -60 and is
				// clamped to -50.
				if (angX > 180) angX -= 360;
				if (angX < -50) angX = -50;
				if (angX > 50) angX = 50;
				
				return angX;
			case "y":
			case "z":
				break;
		}
		
		return 0;
	}
}
