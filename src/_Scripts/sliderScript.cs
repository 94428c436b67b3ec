/*
 * Lets the player set the player's touchScript drag value by pressing along a slider texture while
 * the game is paused on a non-desktop play mode. It saves the value under "touch" and moves the
 * knob to follow the press. A second after Start, getStart places the knob from the saved value,
 * using the reverse of the mapping in Update.
 */
using UnityEngine;

public class sliderScript : MonoBehaviour
{
	public GameObject button;
	public GameObject slider;
	public float strength = 0.25f;
	public string mode;

	public Rect rect;
	private GUITexture gt;

	private GameObject playerGo;
	private touchScript touchSc;
	private smoothMouse mouseSc;

	private object pressing;

	private setupScript defs;

	private GUITexture buttonT;
	private GUITexture sliderT;

	private float scaler;

	public void Start() {
		playerGo = GameObject.FindWithTag("Player");
		touchSc = playerGo.GetComponent(typeof(touchScript)) as touchScript;
		mouseSc = playerGo.GetComponent(typeof(smoothMouse)) as smoothMouse;

		GameObject defGO = GameObject.FindWithTag("setup");
		defs = defGO.GetComponent(typeof(setupScript)) as setupScript;

		buttonT = button.GetComponent(typeof(GUITexture)) as GUITexture;
		sliderT = slider.GetComponent(typeof(GUITexture)) as GUITexture;

		// Scales against a 1024-pixel-wide reference screen.
		scaler = Screen.width / 1024.0f;

		Invoke("getStart", 1);

	}

	public void Update() {

		if (setupScript.playMode == "desktop")
			return;

		if (setupScript.isPaused) {

			rect = sliderT.guiTexture.GetScreenRect();

			if (Input.GetMouseButton(0) && rect.Contains(Input.mousePosition)) {
				float xa = Input.mousePosition.x - rect.x;
				// Works out to xa / (2 * scaler), clamped to 10–125. For example, a press 100
				// pixels into the slider at scaler 1 gives 50.
				touchSc.drag = 10 + (xa / 2 - 10);
				touchSc.drag = touchSc.drag / scaler;
				if (touchSc.drag < 10)
					touchSc.drag = 10;
				if (touchSc.drag > 125)
					touchSc.drag = 125;


				PlayerPrefs.SetFloat("touch", touchSc.drag);
				print(touchSc.drag);

				float halfKnob = 32 * scaler;
				// The knob follows the raw press position, so it can sit past the point where the
				// stored value is clamped.
				float posx = rect.x - halfKnob + xa;
				Rect inset = buttonT.pixelInset;
				inset.x = posx;
				buttonT.pixelInset = inset;

			}

		}


	}

	public void getStart() {
		rect = sliderT.guiTexture.GetScreenRect();
		float drag = PlayerPrefs.GetFloat("touch", touchSc.defDrag);
		// Reverses Update's mapping: a saved 50 at scaler 1 puts the knob 100 pixels into the
		// slider.
		drag = drag * 2 * scaler;
		float halfKnob = 32 * scaler;
		float posx = rect.x - halfKnob + drag;
		Rect inset = buttonT.pixelInset;
		inset.x = posx;
		buttonT.pixelInset = inset;
	}
}
