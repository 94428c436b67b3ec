/*
 * Shows the best score, zero-padded, in the "best" text, and shows that text and this object's own
 * text only while the game state is "playGame"; on mobile this object's text becomes a pause hint.
 */
using UnityEngine;

[System.Serializable]
public class EscScript : MonoBehaviour {
	private setupScript defs;
	private GUIText bestText;

	public virtual void Start () {
		GameObject setupD = GameObject.FindWithTag("setup");
		defs = (setupScript) setupD.GetComponent(typeof(setupScript));

		GameObject best = GameObject.Find("best");
		bestText = (GUIText) best.GetComponent(typeof(GUIText));
		string score = defs.bestScore.ToString();
		string scorestr = "";
		// Pads the score to six digits, so a best of 1234 gets two zeros and becomes "001234"; a
		// score of six or more digits gets none.
		if (score.Length < 7) {
			scorestr = "";
			for (int i = score.Length; i < 6; i++){
				scorestr += "0";
			}
				
		}
		score = scorestr + score;
			
		bestText.text = "BEST:" + score;
		if (setupScript.playMode == "mobile") {
			GUIText guiT = (GUIText) this.gameObject.GetComponent(typeof(GUIText));
			guiT.text = "Touch pause for options";
		}
	}

	public virtual void Update () {
		if (setupScript.gameState == "playGame") {
			this.gameObject.guiText.enabled = true;
			bestText.enabled = true;
		} else {
			this.gameObject.guiText.enabled = false;
			bestText.enabled = false;
		}
	}
}
