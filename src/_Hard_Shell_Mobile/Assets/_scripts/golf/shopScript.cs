using System.Collections;
using UnityEngine;
using UnityScript.Lang;

public class shopScript : MonoBehaviour
{
	public Texture[] items;
	public Texture[] pups;
	public Texture radius;
	public Texture increase;
	public Texture[] selected;
	public Texture[] tabs;
	public Texture[] buy;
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
	private float scaler;
	private bool selectedItem;
	private GUITexture slots;
	private int cost = 2500;
	private int totalBuys = 4;
	private int tab;
	private bool shopOpened;

	private string ammo;
	private string dmg;
	private string pup;
	private int creds;

	private float gap;

	private Array ammoVals = new Array();
	private Array dmgVals = new Array();
	private Array pupVals = new Array();
	private float shopPos;

	public void Start() {
		ammo = PlayerPrefs.GetString("av");
		dmg = PlayerPrefs.GetString("dv");
		pup = PlayerPrefs.GetString("pv");
		creds = PlayerPrefs.GetInt("dits");

		totalBuys = PlayerPrefs.GetInt("a");

		if (totalBuys == 1)
			totalBuys = 3;
		else
			totalBuys = 4;

		scaler = 1.0f * Screen.width / guiTexture.texture.width;

		//Set width to the screen width
		int awidth = Screen.width;
		float ascale;
		Rect at = guiTexture.pixelInset;
		at.width = awidth;
		guiTexture.pixelInset = at;

		//Scale the texture
		ascale = guiTexture.texture.height * scaler;
		Rect aheight = guiTexture.pixelInset;
		aheight.height = ascale;
		guiTexture.pixelInset = aheight;

		//Set x position
		int ax = 0;
		Rect ay = guiTexture.pixelInset;
		ay.x = ax;
		guiTexture.pixelInset = ay;

		shopPos = Screen.height / 2 - (guiTexture.pixelInset.height - 80 * scaler);

		float ab = shopPos;
		Rect ac = guiTexture.pixelInset;
		ac.y = ab;
		guiTexture.pixelInset = ac;

		int cc = 0;
		Color cd = guiTexture.color;
		cd.a = cc;

		guiTexture.color = cd;

		credits.guiText.text = creds.ToString();
		float am = 10 * scaler;
		Vector2 an = credits.guiText.pixelOffset;
		an.x = am;

		credits.guiText.pixelOffset = an;

		float cj = shopPos + 100 * scaler;
		Vector2 ck = credits.guiText.pixelOffset;
		ck.y = cj;

		credits.guiText.pixelOffset = ck;
		credits.guiText.fontSize = (int)(50 * scaler);
		textAlpha(credits, shopOpen);

		int cp = Screen.width / 2;
		Vector2 cq = message.guiText.pixelOffset;
		cq.x = cp;

		message.guiText.pixelOffset = cq;

		float cl = shopPos + 90 * scaler;
		Vector2 cm = message.guiText.pixelOffset;
		cm.y = cl;

		message.guiText.pixelOffset = cm;
		message.guiText.fontSize = (int)(38 * scaler);

		textAlpha(message, shopOpen);

		gap = guiTexture.texture.width - (buy[1].width + 18);
		gap -= 6 * items[1].width;
		gap /= 7;
		for (int a = 0; a < 6; a++) {
			GameObject b = new GameObject("ammoSlot" + a);
			b.transform.parent = transform;
			b.AddComponent("GUITexture");
			b.guiTexture.texture = sels[0];
			float ce = 94 * scaler;
			Rect cf = b.guiTexture.pixelInset;
			cf.width = ce;
			b.guiTexture.pixelInset = cf;

			float cg = 32 * scaler;
			Rect ch = b.guiTexture.pixelInset;
			ch.height = cg;
			b.guiTexture.pixelInset = ch;

			GameObject x = new GameObject("damageSlot" + a);
			x.transform.parent = transform;
			x.AddComponent("GUITexture");
			x.guiTexture.texture = sels[0];
			float ci = 94 * scaler;
			Rect dj = x.guiTexture.pixelInset;
			dj.width = ci;
			x.guiTexture.pixelInset = dj;

			float dh = 32 * scaler;
			Rect di = x.guiTexture.pixelInset;
			di.height = dh;
			x.guiTexture.pixelInset = di;
		}

		ammoVals = getVals(ammo);
		dmgVals = getVals(dmg);
		pupVals = getVals(pup);

		showShop(false);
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
		resetBuy();
		shopOpen = !shopOpen;
		showShop(shopOpen);
		audio.PlayOneShot(sounds[3]);
	}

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

		float ffx = -items[0].width * scaler;
		float ffy = shopPos + 352 * scaler;

		int a = tabs.Length;
		for (int b = 0; b < a; b++) {
			Texture tex = tabs[b];

			if (b == tabs.Length - 1)
				ffx = Screen.width - tex.width * scaler * 2 - 9 * scaler;

			if (GUI.Button(new Rect(ffx + tex.width * scaler, ffy - tex.height * scaler, tex.width * scaler, tex.height * scaler), tex, customGuiStyle)) {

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
			ffx += tex.width * scaler + gap * 3 * scaler;
		}
	}

	public void resetBuy() {
		Invoke("doResetBuy", 0.5f);
	}

	public void doResetBuy() {

		selectedBuy = -1;
		waitForPurchase = false;
	}


	public void updateCredits(int cr) {
		creds = PlayerPrefs.GetInt("dits");
		creds += cr;
		credits.guiText.text = creds.ToString();
		PlayerPrefs.SetInt("dits", creds);
	}

	public void updateSels() {
		GameObject ammos;
		GameObject damages;

		float gg = (158 + gap) * scaler;
		float hh = guiTexture.pixelInset.y + 248 * scaler;

		credits.guiText.text = creds.ToString();
		PlayerPrefs.SetInt("dits", creds);

		if (tab == 0) {
			for (int a = 0; a < 6; a++) {
				Texture itt = items[a];

				ammos = GameObject.Find("ammoSlot" + a);
				float bb = gg;
				Rect cc = ammos.guiTexture.pixelInset;
				cc.x = bb;

				ammos.guiTexture.pixelInset = cc;

				float dd = hh;
				Rect ee = ammos.guiTexture.pixelInset;
				ee.y = dd;

				ammos.guiTexture.pixelInset = ee;

				ammos.guiTexture.texture = sels[(int)ammoVals[a]];
				setAlpha(ammos, shopOpen);

				damages = GameObject.Find("damageSlot" + a);

				float ff = gg;
				Rect fg = damages.guiTexture.pixelInset;
				fg.x = ff;
				damages.guiTexture.pixelInset = fg;

				float fh = hh - 38 * scaler;
				Rect ii = damages.guiTexture.pixelInset;
				ii.y = fh;
				damages.guiTexture.pixelInset = ii;

				damages.guiTexture.texture = sels[(int)dmgVals[a]];

				setAlpha(damages, shopOpen);
				gg += (itt.width + gap) * scaler;
			}
		}

		if (tab == 1) {
			for (int b = 0; b < 6; b++) {
				Texture itt = items[b];

				ammos = GameObject.Find("ammoSlot" + b);
				setAlpha(ammos, false);

				if (b < 3) {
					damages = GameObject.Find("damageSlot" + b);

					float jj = gg;
					Rect kk = damages.guiTexture.pixelInset;
					kk.x = jj;
					damages.guiTexture.pixelInset = kk;

					float ll = hh - 38 * scaler;
					Rect mm = damages.guiTexture.pixelInset;
					mm.y = ll;
					damages.guiTexture.pixelInset = mm;

					damages.guiTexture.texture = sels[(int)pupVals[b]];
					setAlpha(damages, shopOpen);
				} else {
					damages = GameObject.Find("damageSlot" + b);
					setAlpha(damages, false);
				}
				gg += (itt.width + gap) * scaler;
			}
		}
		saveVals();
	}

	public void setAlpha(GameObject go, bool opt) {
		if (opt) {
			int chh = 255;
			Color ihh = go.guiTexture.color;
			ihh.a = chh;
			go.guiTexture.color = ihh;

		} else {
			int jhh = 0;
			Color khh = go.guiTexture.color;
			khh.a = jhh;
			go.guiTexture.color = khh;
		}
	}

	public void textAlpha(GameObject go, bool opt) {
		if (opt) {
			int lhh = 255;
			Color mhh = go.guiText.color;
			mhh.a = lhh;
			go.guiText.color = mhh;

		} else {
			int nhh = 0;
			Color ohh = go.guiText.color;
			ohh.a = nhh;
			go.guiText.color = ohh;
		}
	}

	public Array getVals(string lst) {
		string[] v;
		v = lst.Split(","[0]);
		Array tmp = new Array();

		foreach (string va in v) {
			tmp.Push(UnityBuiltins.parseInt(va));
		}

		return tmp;
	}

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
			Texture itt = pups[a];
			if (selectedPup == a)
				itt = pups[a + 3];
			if (GUI.Button(new Rect(posx, posy, itt.width * scaler, itt.height * scaler), itt, customGuiStyle)) {

				if (a < 3) {
					selectedPup = a;
					selectedItem = true;
				}
				audio.PlayOneShot(sounds[2]);
			}
			posx += itt.width * scaler + gap * scaler;
		}

		posy = shopPos + 352 * scaler + 30 * scaler;

		if (selectedItem && creds >= cost) {

			int val = 0;
			float posx2 = Screen.width / 2 - increase.width * scaler / 2;

			val = (int)pupVals[selectedPup];

			if (val < 5) {
				if (GUI.Button(new Rect(posx2, posy + 350 * scaler, increase.width * scaler, increase.height * scaler), increase, customGuiStyle)) {
					audio.PlayOneShot(sounds[5]);

					highScores.SendMessage("unlockAch", "YOUR_POWERUP_ACHIEVEMENT_ID");

					int ic = (int)pupVals[selectedPup];
					ic++;

					pupVals[selectedPup] = ic;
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
			Texture itt = items[a];
			if (selectedWep == a)
				itt = selected[a];
			if (GUI.Button(new Rect(posx, posy, itt.width * scaler, itt.height * scaler), itt, customGuiStyle)) {

				if (a < 6) {
					selectedWep = a;
					selectedItem = true;
				}
				audio.PlayOneShot(sounds[2]);
			}
			posx += itt.width * scaler + gap * scaler;
		}

		posy = shopPos + 352 * scaler + 30 * scaler;

		int buttonX;

		if (selectedItem && creds >= cost) {
			buttonX = 0;

			for (int a = 6; a < 8; a++) {
				Texture tex = items[a];

				if (a == 6) {
					if ((int)ammoVals[selectedWep] == 5)
						continue;
					if (selectedWep == 3 || selectedWep == 5)
						tex = radius;

					buttonX = (int)(Screen.width / 2 - tex.width * scaler - 16 * scaler);
				} else if (a == 7) {
					if ((int)dmgVals[selectedWep] == 5)
						continue;
					buttonX = (int)(Screen.width / 2 + 16 * scaler);
				}

				if (GUI.Button(new Rect(buttonX, posy + 350 * scaler, tex.width * scaler, tex.height * scaler), tex, customGuiStyle)) {
					int spot = a - 5;
					if (spot == 1) {
						if (selectedWep == 3 || selectedWep == 5)
							audio.PlayOneShot(sounds[4]);
						else
							audio.PlayOneShot(sounds[0]);

						highScores.SendMessage("unlockAch", "YOUR_AMMO_ACHIEVEMENT_ID");

						int ic = (int)ammoVals[selectedWep];
						ic++;

						ammoVals[selectedWep] = ic;
						creds -= cost;
					} else {
						audio.PlayOneShot(sounds[1]);
						int ff = (int)dmgVals[selectedWep];
						ff++;

						dmgVals[selectedWep] = ff;
						creds -= cost;
					}

					updateSels();
					selectedItem = false;
				}
			}
		}
	}
}
