/*
 * Forces the quality setting to level 1 as soon as the object awakes.
 */
using UnityEngine;
using System;

[System.Serializable]
public class qualityScript : MonoBehaviour {

	public void Awake () {
		QualitySettings.SetQualityLevel(1);
	}


	public void setIOSQuality () {
	
	}

}
