/*
 * A music on/off button shared by menu and in-game copies, chosen by type, that read one saved
 * setting, PlayerPrefs "music" (1 on, 0 off). A click inside the cached screen rectangle flips
 * musicPlaying, saves it and calls toggleButton. That call swaps the texture and enables or
 * disables the music player's AudioSource. The in-game copy reacts only while the game is paused.
 */
using System;
using System.Linq;
using UnityEngine;

[Serializable]
public class musicMenuButton : MonoBehaviour
{
	[HideInInspector]
	public bool musicPlaying = true;
	
	public Texture2D norm;
	
	public Texture2D over;
	
	public string type;
	
	private GameObject musicPlayer;
	
	private int playing;
	
	private Rect rect;
	
	private setupScript defs;
	
	public virtual void Awake ()
	{
		if (type != "menu")
		{
			GameObject setupGo = GameObject.FindWithTag("setup");
			defs = ((setupScript)(setupGo.GetComponent(typeof(setupScript))));
		}
		musicPlayer = GameObject.Find("musicPlayer");
		playing = PlayerPrefs.GetInt("music");
		if (playing == 1)
			musicPlaying = true;
		else
			musicPlaying = false;
		rect = guiTexture.GetScreenRect();
		// Applies the saved state to the texture and AudioSource half a second after load.
		Invoke("toggleButton", 0.5f);
	}
	
	/// <summary>
	/// Replaces the click area cached in Awake from the GUI texture's screen rect.
	/// </summary>
	public virtual void updateRect (Rect rc)
	{
		rect = rc;
	}
	
	public virtual void Update ()
	{
		int m = 0;
		if (type == "menu")
		{
			if (Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
			{
				musicPlaying = !musicPlaying;
				toggleButton();
				if (musicPlaying)
				{
					m = 1;
				}
				PlayerPrefs.SetInt("music", m);
			}
		}
		else
		{
			if (type == "game")
			{
				if (setupScript.isPaused && Input.GetMouseButtonDown(0) && rect.Contains(Input.mousePosition))
				{
					musicPlaying = !musicPlaying;
					toggleButton();
					if (musicPlaying)
					{
						m = 1;
					}
					PlayerPrefs.SetInt("music", m);
					musicPlayer.audio.Pause();
				}
			}
		}
	}

	public virtual void toggleButton ()
	{
		if (musicPlaying)
			guiTexture.texture = over;
		else
			guiTexture.texture = norm;
		musicPlayer.audio.enabled = musicPlaying;
	}
}
