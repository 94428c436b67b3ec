/*
 * Runs the title screen. On load it seeds default saved settings and decides whether to stay here
 * or load the start level at once. After that, each frame loops a camera fly-through that changes
 * which preview model is visible. The static fin flag is the hand-off: once the play button sets
 * it, Update fades the screen and music out instead of looping. Music starts silent, and Update
 * raises its volume. startMusic runs half a second after Awake and only starts playback if the
 * music button's component reports music on.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class introScript : MonoBehaviour
{
	[NonSerialized]
	public static bool fin;
	
	[NonSerialized]
	public static object device;
	
	[NonSerialized]
	public static string playMode = "mobile";
	
	public Camera cam;
	
	public GameObject fadeGo;
	
	public GameObject models;
	
	public GameObject iOSNative;
	
	public GameObject shop;
	
	public GameObject helpBut;
	
	public GameObject helpScreen;
	
	/// <summary>
	/// True while the overlay should fade in; Update clears it once the camera clip passes 4
	/// seconds and sets it again on each loop.
	/// </summary>
	private bool fading = true;
	
	/// <summary>
	/// Child index under models whose renderer is shown; it starts at 1 and cycles 2, 0, 1, ... on
	/// each camera loop.
	/// </summary>
	private int mons = 1;
	
	private GameObject musicPlayer;
	
	private bool musicPlaying = true;
	
	private shopScript shopSC;
	
	private bool closeAd;
	
	private bool showHelp;
		
	public virtual void Awake ()
	{
		helpScreen.active = showHelp;
		GameObject highscores = GameObject.Find("highscores");
		GameObject quitButton = GameObject.Find("quitButton");

		iOSNative.SetActive(false);
		highscores.SetActive(true);
		quitButton.SetActive(false);

		shopSC = ((shopScript)(shop.GetComponent(typeof(shopScript))));

		fading = true;
		showMons();
		fin = false;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		Time.timeScale = 1f;
		musicPlaying = true;
		// A missing music key marks a first run: music defaults on and wave is set to 0.
		if(!PlayerPrefs.HasKey("music")) 
		{
			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetInt("wave", 0);
		}
		else
		{
			int music = PlayerPrefs.GetInt("music");
			if (music == 0)
				musicPlaying = false;
			
			// wave acts as a session flag. At 0 (set on first run or by OnApplicationQuit) the
			// player stays here and it is raised to 1; any nonzero value makes this Awake load the
			// start level straight away.
			int isSaved = PlayerPrefs.GetInt("wave");
			if(isSaved == 0)
				PlayerPrefs.SetInt("wave", 1);
			else
				Application.LoadLevel("start");
		}
		// Volume is zeroed and playback stopped here; Update then adds 0.4 per second, so reaching
		// 1 takes about 2.5 seconds.
		musicPlayer = GameObject.Find("musicPlayer");
		((AudioSource)(musicPlayer.GetComponent(typeof(AudioSource)))).volume = 0;
		musicPlayer.audio.Stop();
		if(!PlayerPrefs.HasKey("dits"))
			PlayerPrefs.SetInt("dits", 5000);
		if(!PlayerPrefs.HasKey("av"))
			PlayerPrefs.SetString("av", "0,0,0,0,0,0");
		if(!PlayerPrefs.HasKey("dv"))
			PlayerPrefs.SetString("dv", "0,0,0,0,0,0");
		if(!PlayerPrefs.HasKey("pv"))
			PlayerPrefs.SetString("pv", "0,0,0");
		if(!PlayerPrefs.HasKey("a"))
			PlayerPrefs.SetInt("a", 0);
		if(!PlayerPrefs.HasKey("r"))
			PlayerPrefs.SetInt("r", 4);
		if(!PlayerPrefs.HasKey("f"))
			PlayerPrefs.SetInt("f", 0);
		if(!PlayerPrefs.HasKey("t"))
			PlayerPrefs.SetInt("t", 0);
		// r drops by one per Awake from 4, so showRate is scheduled only on the Awake that brings
		// it to exactly 0 (the fourth); later values go negative and never match again.
		int rateCounter = PlayerPrefs.GetInt("r");
		rateCounter--;
		PlayerPrefs.SetInt("r", rateCounter);
		if(rateCounter == 0)
			Invoke("showRate", 5);
				
		Invoke("startMusic", 0.5f);
	}
	
	public virtual void startMusic ()
	{
		GameObject musicButton = GameObject.Find("musicButton");
		musicMenuButton mb = ((musicMenuButton)(musicButton.GetComponent(typeof(musicMenuButton))));
		if (mb.musicPlaying)
			musicPlayer.audio.Play();
	}
	
	public virtual void closeAdv ()
	{
		closeAd = true;
	}
	
	public virtual void showRate ()
	{
	}
	
	public virtual void Update ()
	{
		// A click anywhere closes an open help screen; the else stops that same click from also
		// counting as a press on the help button.
		if (showHelp && Input.GetMouseButtonDown(0))
		{
			showHelp = false;
			helpScreen.active = showHelp;
		}
		else if (helpBut.guiTexture.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0))
		{
			showHelp = !showHelp;
			helpScreen.active = showHelp;
			shop.SendMessage("showShop", false);
		}
		// Once fin is set, the fade object is moved to z 10 and told to fade out. Music loses 0.4
		// volume per second, so full volume is gone in 2.5 s.
		if (fin)
		{
			Vector3 v = fadeGo.transform.position;
			v.z = 10;
			fadeGo.transform.position = v;
			fadeGo.SendMessage("fadeOut", 0.8f);
			((AudioSource)(musicPlayer.GetComponent(typeof(AudioSource)))).volume = ((AudioSource)(musicPlayer.GetComponent(typeof(AudioSource)))).volume - 0.4f * Time.deltaTime;
		}
		else
		{
			if (((AudioSource)(musicPlayer.GetComponent(typeof(AudioSource)))).volume < 1)
				((AudioSource)(musicPlayer.GetComponent(typeof(AudioSource)))).volume = ((AudioSource)(musicPlayer.GetComponent(typeof(AudioSource)))).volume + 0.4f * Time.deltaTime;
			float t = cam.animation["introPass"].time;
			if (t > 4)
				fading = false;
			// At 7.9 seconds the fly-through restarts, the overlay drops to half alpha and fades
			// in again, and the next model is shown (mons 1 → 2 → 0 → 1).
			if (t > 7.9f)
			{
				cam.animation.Rewind("introPass");
				cam.animation.Play("introPass");
				Color c = fadeGo.guiTexture.color;
				c.a = 0.5f;
				fadeGo.guiTexture.color = c;
				fading = true;
				mons++;
				if (mons > 2)
					mons = 0;
				showMons();
			}
			if (fading)
				fadeGo.SendMessage("fadeIn", 0.3f);
			else
				fadeGo.SendMessage("fadeOut", 0.3f);
		}
	}
	
	/// <summary>
	/// Enables the skinned renderer only on the child at index mons. The speed tweaks run for every
	/// child, visible or not, and apply only when the animation component's name matches those
	/// exact strings.
	/// </summary>
	public virtual void showMons ()
	{
		int m = 0;
		foreach (Transform mod in models.transform)
		{
			if (mons == m)
				(((SkinnedMeshRenderer)(mod.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).enabled = true;
			else
				(((SkinnedMeshRenderer)(mod.GetComponentInChildren(typeof(SkinnedMeshRenderer))))).enabled = false;
			if (mod.animation.name == "boar@boarIdle")
				mod.animation["boarIdle"].speed = 0.25f;
			if (mod.animation.name == "Spider@spiderSpew")
			{
				mod.animation.Stop("spiderSpew");
				mod.animation.Play("spiderSpew");
				mod.animation["spiderSpew"].speed = 0.4f;
			}
			m++;
		}
	}
	
	public virtual void OnApplicationQuit ()
	{
		// Resetting wave to 0 makes the next launch stay on the intro instead of skipping to the
		// start level.
		PlayerPrefs.SetInt("wave", 0);
	}
}
