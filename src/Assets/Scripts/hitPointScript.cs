/*
 * Passes any hit it receives on to the object in parentGo, with its options unchanged.
 */
using UnityEngine;

[System.Serializable]
public class hitPointScript : MonoBehaviour
{
	public GameObject parentGo;

	public virtual void hit(UnityScript.Lang.Array opts)
	{
		parentGo.SendMessage("hit", opts);
	}
}
