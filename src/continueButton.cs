/*
 * Shows the game-over score and a button that returns to the menu. Update waits until
 * setupScript.gameState reads gameOver, then enables the texture and score text, comparing the
 * player's score with the best score loaded from PlayerPrefs in Start. Clicking inside rect saves
 * the wave and loads the menu scene.
 */
using UnityEngine;

public class continueButton : MonoBehaviour {
	public Texture2D norm;
	public Texture2D over;
	public GameObject scored;
	private setupScript defs;
	public AudioClip say;
	
	private GUIText scoreTxt;
	private int best=0;
	private int score;
	private playerScript playerSc;
	private Rect rect;
	// Use this for initialization
	public void Start () {
		rect=guiTexture.GetScreenRect();
		guiTexture.enabled=false;
		var go = GameObject.FindWithTag ("setup");
		defs = go.GetComponent(typeof(setupScript)) as setupScript;

		scoreTxt=scored.GetComponent(typeof(GUIText)) as GUIText;
		scoreTxt.enabled=false;
		GameObject p = GameObject.FindWithTag ("Player");
		playerSc = p.GetComponent(typeof(playerScript)) as playerScript;
		best=PlayerPrefs.GetInt("best");

	}
	
	/// <summary>
	/// Lets other code replace the click area taken from the GUI texture in Start.
	/// </summary>
	public void updateRect(Rect rc){rect=rc;}
	public void Update (){
		
		if(setupScript.gameState=="gameOver"){
			
			// The enabled flag makes this block run once per game over.
			if(!guiTexture.enabled){
				guiTexture.enabled=true;
				scoreTxt.enabled=true;
				if(playerSc.score>best){
					scoreTxt.text="New Best!:"+setScore(playerSc.score);
					Invoke("saybest",2);
				}
				else scoreTxt.text="Score:"+setScore(playerSc.score);
				
			}
			
			if(Input.GetMouseButtonDown(0)){
				if(rect.Contains(Input.mousePosition)){
					guiTexture.enabled=false;
					int mywave=defs.wave;
					// A wave of 3 is stored as 2.
					if(mywave==3)mywave=2;
					PlayerPrefs.SetInt("wave",mywave);
					Application.LoadLevel("menu");
					
				}
			}		
			
		}
	}
	
		
	
	public void saybest(){
		audio.PlayOneShot(say);
	}
	/// <summary>
	/// Left-pads to six digits, e.g. 123 becomes 000123; six or more digits are returned unchanged.
	/// </summary>
	public string setScore(int sc){
		string score = sc.ToString();
		if(score.Length<7){
			var zeros="";
			for(int x=score.Length;x<6;x++){
				zeros+="0";
			}
			score=zeros+score;
		}
		return score;
	}
}
