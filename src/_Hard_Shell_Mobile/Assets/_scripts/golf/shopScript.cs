/*
 * Runs an in-game upgrade shop drawn as a screen-wide GUITexture panel, with Unity immediate-mode
 * buttons drawn on top of it. Start loads saved credits and per-item upgrade levels from
 * PlayerPrefs, scales everything from the panel texture width, and builds twelve slot textures
 * that show levels. OnGUI draws the active tab's item and upgrade buttons each frame while the
 * shop is open. A purchase raises a level in ammoVals, dmgVals or pupVals and deducts cost from
 * creds. updateSels then redraws the slot textures and writes both the credits and the levels back
 * to PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public class shopScript : MonoBehaviour
{
	/// <summary>
	/// Six weapon buttons at indices 0–5, then the ammo and damage upgrade buttons at 6 and 7.
	/// </summary>
	public Texture[] items;
	/// <summary>
	/// Three powerup buttons at 0–2, with their highlighted versions at 3–5.
	/// </summary>
	public Texture[] pups;
	public Texture radius;
	public Texture increase;
	/// <summary>
	/// Highlighted weapon textures, used in place of items[a] for the selected weapon.
	/// </summary>
	public Texture[] selected;
	public Texture[] tabs;
	public Texture[] buy;
	/// <summary>
	/// Level indicator textures indexed by upgrade level, so levels 0 through 5 need six entries.
	/// </summary>
	public Texture[] sels;
	public AudioClip[] sounds;
	public GUIStyle customGuiStyle;

	public GameObject music;

	public GameObject credits;
	public GameObject message;
	public GameObject iOSNative;
	public GameObject iAds;
	public GameObject highScores;

	public Texture achievements;

	[HideInInspector]
	public bool shopOpen;

	private int selectedWep = -1;
	private int selectedPup = -1;

	private int selectedBuy = -1;
	private bool waitForPurchase;
	/// <summary>
	/// Ratio of screen width to panel texture width; every layout size in the shop is multiplied by
	/// it.
	/// </summary>
	private float scaler;
	private bool selectedItem;
	private GUITexture slots;
	/// <summary>
	/// Credits spent per upgrade level; upgrade buttons appear only when creds is at least this
	/// value.
	/// </summary>
	private int cost = 2500;
	private int totalBuys = 4;
	private int tab;
	/// <summary>
	/// Set once the player toggles the shop, so the delayed autoOpen will not open it again.
	/// </summary>
	private bool shopOpened;

	private string ammo;
	private string dmg;
	private string pup;
	private int creds;

	/// <summary>
	/// Horizontal spacing between item buttons in unscaled texture pixels, computed in Start.
	/// </summary>
	private float gap;

	/// <summary>
	/// Upgrade levels per weapon (ammo), per weapon (damage) and per powerup, parsed from the comma
	/// lists stored under "av", "dv" and "pv".
	/// </summary>
	private Array ammoVals = new Array();
	private Array dmgVals = new Array();
	private Array pupVals = new Array();
	private float shopPos;

	public void Start() {
		ammo = PlayerPrefs.GetString("av");
		dmg = PlayerPrefs.GetString("dv");
		pup = PlayerPrefs.GetString("pv");
		creds = PlayerPrefs.GetInt("dits");

		// A stored value of 1 gives 3, and any other value, including a missing key read as 0,
		// gives 4.
		totalBuys = PlayerPrefs.GetInt("a");

		if (totalBuys == 1)
			totalBuys = 3;
		else
			totalBuys = 4;

		scaler = 1.0f * Screen.width / guiTexture.texture.width;

		//Set width to the screen width
		Rect inset = guiTexture.pixelInset;
		inset.width = Screen.width;
		guiTexture.pixelInset = inset;

		//Scale the texture
		inset = guiTexture.pixelInset;
		inset.height = guiTexture.texture.height * scaler;
		guiTexture.pixelInset = inset;

		//Set x position
		inset = guiTexture.pixelInset;
		inset.x = 0;
		guiTexture.pixelInset = inset;

		// Places the panel vertically from the screen middle. For example, with screen height 768,
		// panel height 400 and scaler 1, this gives 384 - 320 = 64.
		shopPos = Screen.height / 2 - (guiTexture.pixelInset.height - 80 * scaler);

		inset = guiTexture.pixelInset;
		inset.y = shopPos;
		guiTexture.pixelInset = inset;

		Color color = guiTexture.color;
		color.a = 0;

		guiTexture.color = color;

		credits.guiText.text = creds.ToString();
		Vector2 offset = credits.guiText.pixelOffset;
		offset.x = 10 * scaler;

		credits.guiText.pixelOffset = offset;

		offset = credits.guiText.pixelOffset;
		offset.y = shopPos + 100 * scaler;

		credits.guiText.pixelOffset = offset;
		credits.guiText.fontSize = (int)(50 * scaler);
		textAlpha(credits, shopOpen);

		offset = message.guiText.pixelOffset;
		offset.x = Screen.width / 2;

		message.guiText.pixelOffset = offset;

		offset = message.guiText.pixelOffset;
		offset.y = shopPos + 90 * scaler;

		message.guiText.pixelOffset = offset;
		message.guiText.fontSize = (int)(38 * scaler);

		textAlpha(message, shopOpen);

		// Subtracts the buy button plus 18 and six item widths from the panel width, then divides
		// what is left into seven equal gaps around the six items.
		gap = guiTexture.texture.width - (buy[1].width + 18);
		gap -= 6 * items[1].width;
		gap /= 7;
		// Slots are found later by name in updateSels, so the "ammoSlot"/"damageSlot" + index
		// names must stay in step with it.
		for (int a = 0; a < 6; a++) {
			GameObject ammoSlot = new GameObject("ammoSlot" + a);
			ammoSlot.transform.parent = transform;
			ammoSlot.AddComponent("GUITexture");
			ammoSlot.guiTexture.texture = sels[0];
			inset = ammoSlot.guiTexture.pixelInset;
			inset.width = 94 * scaler;
			ammoSlot.guiTexture.pixelInset = inset;

			inset = ammoSlot.guiTexture.pixelInset;
			inset.height = 32 * scaler;
			ammoSlot.guiTexture.pixelInset = inset;

			GameObject damageSlot = new GameObject("damageSlot" + a);
			damageSlot.transform.parent = transform;
			damageSlot.AddComponent("GUITexture");
			damageSlot.guiTexture.texture = sels[0];
			inset = damageSlot.guiTexture.pixelInset;
			inset.width = 94 * scaler;
			damageSlot.guiTexture.pixelInset = inset;

			inset = damageSlot.guiTexture.pixelInset;
			inset.height = 32 * scaler;
			damageSlot.guiTexture.pixelInset = inset;
		}

		ammoVals = getVals(ammo);
		dmgVals = getVals(dmg);
		pupVals = getVals(pup);

		// Starts hidden. showShop also runs updateSels, which needs the slots created above and
		// the parsed value arrays.
		showShop(false);
		// The last tab is always the achievements button, whatever texture was assigned to it.
		tabs[tabs.Length - 1] = achievements;

		StartCoroutine(autoOpen());
	}

	public IEnumerator autoOpen() {
		yield return new WaitForSeconds(5.0f);
		if (!shopOpened)
			showShop(true);
	}

	public void Update() {
		if (shopOpen) {
			// Lowers the music while the shop is open; the "not enough credits" message shows only
			// when creds is below cost.
			music.audio.volume = 0.4f;
			if (creds < cost)
				textAlpha(message, shopOpen);
			else
				textAlpha(message, false);
		} else
			textAlpha(message, false);
	}

	public void toggleShop() {
		shopOpened = true;
		// The purchase state is cleared half a second later through Invoke, not right away.
		resetBuy();
		shopOpen = !shopOpen;
		showShop(shopOpen);
		audio.PlayOneShot(sounds[3]);
	}

	/// <summary>
	/// Clears every selection whenever the shop is shown or hidden, so a stale upgrade button
	/// cannot appear on reopening.
	/// </summary>
	public void showShop(bool opt) {
		selectedItem = false;
		shopOpen = opt;
		setAlpha(gameObject, shopOpen);

		textAlpha(credits, shopOpen);

		selectedItem = false;
		selectedBuy = -1;
		selectedWep = -1;
		selectedPup = -1;
		updateSels();
	}

	public void removeAds() {
		totalBuys = 3;
		showShop(false);
		resetBuy();
	}

	public void OnGUI() {
		if (!shopOpen)
			return;

		if (tab == 0)
			layoutWeapons();
		else
			layoutPowerups();

		// Each button is drawn at tabX plus its own width, so tabX starts one item width to the
		// left. For the last tab the x works out to Screen.width - width*scaler - 9*scaler,
		// leaving a 9-pixel scaled margin on the right.
		float tabX = -items[0].width * scaler;
		float tabY = shopPos + 352 * scaler;

		for (int b = 0; b < tabs.Length; b++) {
			Texture tex = tabs[b];

			if (b == tabs.Length - 1)
				tabX = Screen.width - tex.width * scaler * 2 - 9 * scaler;

			if (GUI.Button(new Rect(tabX + tex.width * scaler, tabY - tex.height * scaler, tex.width * scaler, tex.height * scaler), tex, customGuiStyle)) {

				// Ordinary tabs switch pages and reset selection; the last tab asks highScores to
				// show achievements instead.
				if (b != tabs.Length - 1) {
					tab = b;
					selectedItem = false;
					selectedBuy = -1;
					selectedWep = -1;
					selectedPup = -1;

					updateSels();
				} else {
					highScores.SendMessage("showAch");
				}
			}
			tabX += tex.width * scaler + gap * 3 * scaler;
		}
	}

	public void resetBuy() {
		// Relies on the method name string matching doResetBuy.
		Invoke("doResetBuy", 0.5f);
	}

	public void doResetBuy() {

		selectedBuy = -1;
		waitForPurchase = false;
	}


	/// <summary>
	/// Rereads "dits" before adding, so credits changed elsewhere are kept; a negative cr
	/// subtracts.
	/// </summary>
	public void updateCredits(int cr) {
		creds = PlayerPrefs.GetInt("dits");
		creds += cr;
		credits.guiText.text = creds.ToString();
		PlayerPrefs.SetInt("dits", creds);
	}

	/// <summary>
	/// Moves the level slots under their items and picks each slot texture by level. It also saves
	/// credits and levels, so every purchase is stored as soon as this runs.
	/// </summary>
	public void updateSels() {
		GameObject ammos;
		GameObject damages;

		float slotX = (158 + gap) * scaler;
		float slotY = guiTexture.pixelInset.y + 248 * scaler;

		credits.guiText.text = creds.ToString();
		PlayerPrefs.SetInt("dits", creds);

		if (tab == 0) {
			for (int a = 0; a < 6; a++) {
				Texture item = items[a];

				ammos = GameObject.Find("ammoSlot" + a);
				Rect inset = ammos.guiTexture.pixelInset;
				inset.x = slotX;

				ammos.guiTexture.pixelInset = inset;

				inset = ammos.guiTexture.pixelInset;
				inset.y = slotY;

				ammos.guiTexture.pixelInset = inset;

				// Reads the first six entries of ammoVals and dmgVals, so the saved lists must
				// hold at least six values.
				ammos.guiTexture.texture = sels[(int)ammoVals[a]];
				setAlpha(ammos, shopOpen);

				damages = GameObject.Find("damageSlot" + a);

				inset = damages.guiTexture.pixelInset;
				inset.x = slotX;
				damages.guiTexture.pixelInset = inset;

				inset = damages.guiTexture.pixelInset;
				// The damage row sits 38 scaled pixels from the ammo row on the y axis.
				inset.y = slotY - 38 * scaler;
				damages.guiTexture.pixelInset = inset;

				damages.guiTexture.texture = sels[(int)dmgVals[a]];

				setAlpha(damages, shopOpen);
				slotX += (item.width + gap) * scaler;
			}
		}

		// On the powerup tab the ammo row is hidden, and damage slots 0–2 are reused to show the
		// three powerup levels.
		if (tab == 1) {
			for (int b = 0; b < 6; b++) {
				Texture item = items[b];

				ammos = GameObject.Find("ammoSlot" + b);
				setAlpha(ammos, false);

				if (b < 3) {
					damages = GameObject.Find("damageSlot" + b);

					Rect inset = damages.guiTexture.pixelInset;
					inset.x = slotX;
					damages.guiTexture.pixelInset = inset;

					inset = damages.guiTexture.pixelInset;
					inset.y = slotY - 38 * scaler;
					damages.guiTexture.pixelInset = inset;

					damages.guiTexture.texture = sels[(int)pupVals[b]];
					setAlpha(damages, shopOpen);
				} else {
					damages = GameObject.Find("damageSlot" + b);
					setAlpha(damages, false);
				}
				slotX += (item.width + gap) * scaler;
			}
		}
		saveVals();
	}

	/// <summary>
	/// Any nonzero alpha makes the texture visible and zero hides it; textAlpha does the same for
	/// GUIText.
	/// </summary>
	public void setAlpha(GameObject go, bool opt) {
		if (opt) {
			Color color = go.guiTexture.color;
			color.a = 255;
			go.guiTexture.color = color;

		} else {
			Color color = go.guiTexture.color;
			color.a = 0;
			go.guiTexture.color = color;
		}
	}

	public void textAlpha(GameObject go, bool opt) {
		if (opt) {
			Color color = go.guiText.color;
			color.a = 255;
			go.guiText.color = color;

		} else {
			Color color = go.guiText.color;
			color.a = 0;
			go.guiText.color = color;
		}
	}

	public Array getVals(string lst) {
		// Splits on the comma character and parses each piece into an integer, in order.
		string[] v = lst.Split(","[0]);
		Array vals = new Array();

		foreach (string va in v) {
			vals.Push(UnityBuiltins.parseInt(va));
		}

		return vals;
	}

	/// <summary>
	/// Does the reverse of getVals for each list. For example, levels 2, 0 and 5 are saved as
	/// "2,0,5".
	/// </summary>
	public void saveVals() {
		int a = 0;
		string ammosave = "";

		for (a = 0; a < ammoVals.length; a++) {
			ammosave += ammoVals[a];
			if (a < ammoVals.length - 1)
				ammosave += ",";
		}

		PlayerPrefs.SetString("av", ammosave);

		string dmgsave = "";

		for (a = 0; a < dmgVals.length; a++) {
			dmgsave += dmgVals[a];
			if (a < dmgVals.length - 1)
				dmgsave += ",";
		}

		PlayerPrefs.SetString("dv", dmgsave);

		string pupsave = "";

		for (a = 0; a < pupVals.length; a++) {
			pupsave += pupVals[a];
			if (a < pupVals.length - 1)
				pupsave += ",";
		}

		PlayerPrefs.SetString("pv", pupsave);
	}

	public void layoutPowerups() {
		float posx = gap * scaler;
		float posy = shopPos + 352 * scaler + 20 * scaler;

		for (int a = 0; a < 3; a++) {
			Texture item = pups[a];
			if (selectedPup == a)
				item = pups[a + 3];
			if (GUI.Button(new Rect(posx, posy, item.width * scaler, item.height * scaler), item, customGuiStyle)) {

				if (a < 3) {
					selectedPup = a;
					selectedItem = true;
				}
				audio.PlayOneShot(sounds[2]);
			}
			posx += item.width * scaler + gap * scaler;
		}

		posy = shopPos + 352 * scaler + 30 * scaler;

		// The upgrade button appears only after a powerup is clicked and while credits cover the
		// cost. It stops at level 5, which is the top sels index.
		if (selectedItem && creds >= cost) {

			float posx2 = Screen.width / 2 - increase.width * scaler / 2;

			int val = (int)pupVals[selectedPup];

			if (val < 5) {
				if (GUI.Button(new Rect(posx2, posy + 350 * scaler, increase.width * scaler, increase.height * scaler), increase, customGuiStyle)) {
					audio.PlayOneShot(sounds[5]);

					highScores.SendMessage("unlockAch", "YOUR_POWERUP_ACHIEVEMENT_ID");

					int level = (int)pupVals[selectedPup];
					level++;

					// For example, with 6000 credits and level 2, this goes to level 3 and leaves
					// 3500 credits.
					pupVals[selectedPup] = level;
					creds -= cost;

					updateSels();
					selectedItem = false;
				}
			}
		}
	}

	public void layoutWeapons() {
		float posx = gap * scaler;
		float posy = shopPos + 352 * scaler + 20 * scaler;

		for (int a = 0; a < 6; a++) {
			Texture item = items[a];
			if (selectedWep == a)
				item = selected[a];
			if (GUI.Button(new Rect(posx, posy, item.width * scaler, item.height * scaler), item, customGuiStyle)) {

				if (a < 6) {
					selectedWep = a;
					selectedItem = true;
				}
				audio.PlayOneShot(sounds[2]);
			}
			posx += item.width * scaler + gap * scaler;
		}

		posy = shopPos + 352 * scaler + 30 * scaler;

		int buttonX;

		// Loops over the two upgrade buttons: items[6] raises ammo and items[7] raises damage.
		// Either one is skipped once its level reaches 5.
		if (selectedItem && creds >= cost) {
			buttonX = 0;

			for (int a = 6; a < 8; a++) {
				Texture tex = items[a];

				if (a == 6) {
					if ((int)ammoVals[selectedWep] == 5)
						continue;
					// Weapons 3 and 5 show the radius texture and play sounds[4] in place of the
					// normal ammo button and sound.
					if (selectedWep == 3 || selectedWep == 5)
						tex = radius;

					// The ammo button ends 16 scaled pixels left of center, and the damage button
					// starts 16 scaled pixels right of it.
					buttonX = (int)(Screen.width / 2 - tex.width * scaler - 16 * scaler);
				} else if (a == 7) {
					if ((int)dmgVals[selectedWep] == 5)
						continue;
					buttonX = (int)(Screen.width / 2 + 16 * scaler);
				}

				if (GUI.Button(new Rect(buttonX, posy + 350 * scaler, tex.width * scaler, tex.height * scaler), tex, customGuiStyle)) {
					// Maps button index 6 to 1 (ammo) and 7 to 2 (damage).
					int spot = a - 5;
					if (spot == 1) {
						if (selectedWep == 3 || selectedWep == 5)
							audio.PlayOneShot(sounds[4]);
						else
							audio.PlayOneShot(sounds[0]);

						highScores.SendMessage("unlockAch", "YOUR_AMMO_ACHIEVEMENT_ID");

						int level = (int)ammoVals[selectedWep];
						level++;

						ammoVals[selectedWep] = level;
						creds -= cost;
					} else {
						audio.PlayOneShot(sounds[1]);
						int level = (int)dmgVals[selectedWep];
						level++;

						dmgVals[selectedWep] = level;
						creds -= cost;
					}

					updateSels();
					selectedItem = false;
				}
			}
		}
	}
}
