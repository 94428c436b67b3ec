// The two scenes of Frantic, built in code as the Unity editor's scenes would hold them: the objects,
// names, tags and inspector values that the scripts look up. Art is a blank placeholder: textures are
// named and sized so that the screen tells them apart, and sounds are named.
using System;
using System.Collections.Generic;
using UnityEngine;

static class Scenes
{
	/// <summary>
	/// Set from --lite and copied into the game scene's setupScript; the menu does not read it.
	/// </summary>
	public static bool lite;

	/// <summary>
	/// Parents the object before setting its local position, so x, y and z are relative to the
	/// parent when one is given. A tag is set only when one is passed.
	/// </summary>
	static GameObject Go(string name, float x, float y, float z, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		go.transform.localRotation = Quaternion.identity;
		return go;
	}

	/// <summary>
	/// A template handed to Host.Prefab. Its layer, when given, is looked up by name with
	/// LayerMask.NameToLayer.
	/// </summary>
	static GameObject Prefab(string name, string tag = null, string layer = null)
	{
		GameObject go = Go(name, 0, 0, 0, null, tag);
		if (layer != null) go.layer = LayerMask.NameToLayer(layer);
		Host.Prefab(go);
		return go;
	}

	static Texture2D Tex(string name, int w, int h) { return new Texture2D(w, h) { name = name }; }

	/// <summary>
	/// Names count from 1, so Texs("weapon", 6, ...) gives weapon1 to weapon6.
	/// </summary>
	static Texture[] Texs(string name, int count, int w, int h)
	{
		Texture[] all = new Texture[count];
		for (int i = 0; i < count; i++) all[i] = Tex(name + (i + 1), w, h);
		return all;
	}

	static AudioClip Clip(string name) { return new AudioClip { name = name }; }

	/// <summary>
	/// Unlike Texs, names count from 0, so Clips("shop", 6) gives shop0 to shop5.
	/// </summary>
	static AudioClip[] Clips(string name, int count)
	{
		AudioClip[] all = new AudioClip[count];
		for (int i = 0; i < count; i++) all[i] = Clip(name + i);
		return all;
	}

	/// <summary>
	/// Materials are named material0 onwards.
	/// </summary>
	static Material[] Mats(int count)
	{
		Material[] all = new Material[count];
		for (int i = 0; i < count; i++) all[i] = new Material { name = "material" + i };
		return all;
	}

	// A GUITexture placed by its pixel inset alone (transform scale 0); z orders it for the mouse.
	static GUITexture Gui(string name, Texture tex, float x, float y, float z = 1, GameObject parent = null)
	{
		// With the object at the origin, the screen rect is the inset itself: Gui("crossHair1",
		// cross, 496, 368) covers x 496 to 528 and y 368 to 400.
		GameObject go = Go(name, 0, 0, z, parent);
		go.transform.localScale = Vector3.zero;
		GUITexture g = go.AddComponent<GUITexture>();
		g.texture = tex;
		// The inset takes the texture's size, so each texture's width and height decide how large
		// its element is on screen.
		g.pixelInset = new Rect(x, y, tex.width, tex.height);
		return g;
	}

	// A GUITexture that covers the whole screen.
	static GUITexture FullScreen(string name, float z, float alpha)
	{
		// At the screen's centre with a scale of 1, the rect starts at 0.5 * 1024 - 1024 / 2 = 0
		// and is 1024 wide, the whole screen.
		GameObject go = Go(name, 0.5f, 0.5f, z);
		GUITexture g = go.AddComponent<GUITexture>();
		g.texture = Tex(name, 64, 64);
		// Black at the given alpha: the menu and game faders start at 1, fully opaque, and the
		// blood overlay starts at 0.
		g.color = new Color(0, 0, 0, alpha);
		return g;
	}

	// A GUIText at a viewport position.
	static GUIText Text(string name, float x, float y, string text, GameObject parent = null)
	{
		GUIText t = Go(name, x, y, 0, parent).AddComponent<GUIText>();
		t.text = text;
		return t;
	}

	// Clips by name; a trailing '*' loops, "=S" gives a length in seconds (one second otherwise). The first plays at once.
	static Animation Anim(GameObject go, params string[] clips)
	{
		Animation a = go.AddComponent<Animation>();
		foreach (string c in clips)
		{
			// The star is trimmed before the '=' is looked for, so "x=3*" would give a looping
			// clip x, three seconds long.
			string name = c.TrimEnd('*');
			float length = 1;
			int eq = name.IndexOf('=');
			// Only an '=' after at least one character counts: "shoot=0.25" becomes a clip named
			// shoot that is 0.25 seconds long.
			if (eq > 0) { length = float.Parse(name.Substring(eq + 1), System.Globalization.CultureInfo.InvariantCulture); name = name.Substring(0, eq); }
			a.AddClip(name, length, c.EndsWith("*"));
		}
		// Play with no name starts the first clip added, for example idle on the guns and
		// introPass on the cutscene camera.
		if (clips.Length > 0) a.Play();
		return a;
	}

	static T Renders<T>(GameObject go, int materials) where T : Renderer
	{
		T r = go.AddComponent<T>();
		// Replaces the renderer's materials with count fresh ones.
		r.materials = Mats(materials);
		return r;
	}

	// A model prefab: a skinned mesh and a chain of bones (named bone1.., and by the names given).
	static GameObject Skin(string name, int bones, int materials, string[] boneNames, params string[] clips)
	{
		// The skin is itself a prefab, so every model built here is registered with the host.
		GameObject skin = Prefab(name);
		Anim(skin, clips);
		Renders<SkinnedMeshRenderer>(skin, materials);
		GameObject bone = skin;
		// The bone count includes the skin itself. Skin("wormSkin", 3, 1, {"neck", "upjaw"}) gives
		// the chain wormSkin, neck at y 0, then upjaw 0.3 above it. Past the list the names fall
		// back to bone + index, so 18 bones with {"root"} gives root, then bone2 to bone17, each a
		// child of the one before.
		for (int i = 1; i < bones; i++)
			bone = Go(i <= boneNames.Length ? boneNames[i - 1] : "bone" + i, 0, i == 1 ? 0 : 0.3f, 0, bone);
		return skin;
	}

	static T Body<T>(GameObject go, float y) where T : Collider
	{
		// The collider is centred at height y, and every body also gets a Rigidbody and an
		// AudioSource.
		T c = go.AddComponent<T>();
		c.center = new Vector3(0, y, 0);
		go.AddComponent<Rigidbody>();
		go.AddComponent<AudioSource>();
		return c;
	}

	static GameObject Services(string name)
	{
		GameObject go = Go(name, 0, 0, 0);
		go.AddComponent<nativeServices>();
		return go;
	}

	public static void Menu()
	{
		// The control object carries introScript and is handed to each menu button as pb.adv.
		GameObject control = Go("control", 0, 0, 0);
		introScript intro = control.AddComponent<introScript>();
		control.AddComponent<qualityScript>();
		GameObject cam = Go("Main Camera", 0, 1, -10, null, "MainCamera");
		intro.cam = cam.AddComponent<Camera>();
		// The menu camera has a single clip, introPass: 10 seconds, not looped, and it starts at
		// once.
		Anim(cam, "introPass=10");
		GameObject sky = Go("sky", 0, 0, 50);
		Renders<MeshRenderer>(sky, 1);
		sky.AddComponent<skyScript>();

		intro.models = Go("models", 0, 0, 0);
		// Each name holds its clip after the '@': "boar@boarIdle" gets a looping boarIdle, while
		// the object keeps the full name.
		foreach (string m in new[] { "Creeper@creeperWalk", "boar@boarIdle", "Spider@spiderSpew" })
		{
			GameObject model = Go(m, 0, 0, 0, intro.models);
			Anim(model, m.Substring(m.IndexOf('@') + 1) + "*");
			Renders<SkinnedMeshRenderer>(model, 1);
		}

		GameObject music = Go("musicPlayer", 0, 0, 0);
		AudioSource player = music.AddComponent<AudioSource>();
		player.clip = Clip("menuMusic");
		player.loop = true;
		intro.iOSNative = Services("iOSNative");
		GameObject highscores = Services("highscores");
		GameObject ads = Services("iAds");

		// The menu's fader starts fully black.
		intro.fadeGo = FullScreen("fader", 0, 1).gameObject;
		intro.fadeGo.AddComponent<fader>();

		GUITexture title = Gui("title", Tex("title", 512, 128), 0, 0);
		uiScalerScript scaler = title.gameObject.AddComponent<uiScalerScript>();
		scaler.center = true;
		scaler.offsy = 20;
		GUITexture link = Gui("linkButton", Tex("facebook", 64, 64), 0, 0, 2);
		scaler = link.gameObject.AddComponent<uiScalerScript>();
		scaler.leftAlign = false;
		scaler.offsx = scaler.offsy = 20;
		scaler.link = new[] { "http://www.facebook.com/franticgame" };

		GUITexture shopTex = Gui("shop", Tex("shop", 1024, 512), 0, 0);
		shopScript shop = shopTex.gameObject.AddComponent<shopScript>();
		shopTex.gameObject.AddComponent<AudioSource>();
		shop.items = Texs("weapon", 6, 128, 96);
		// Grows the six weapon textures to eight slots: index 6 is ammo and index 7 is damage.
		Array.Resize(ref shop.items, 8);
		shop.items[6] = Tex("ammo", 160, 64);
		shop.items[7] = Tex("damage", 160, 64);
		// The three power-ups come first, then their selected forms in the same order, so index i
		// + 3 is the selected form of i.
		shop.pups = new[] { Tex("health", 128, 96), Tex("shield", 128, 96), Tex("power", 128, 96), Tex("healthSelected", 128, 96), Tex("shieldSelected", 128, 96), Tex("powerSelected", 128, 96) };
		shop.radius = Tex("radius", 160, 64);
		shop.increase = Tex("increase", 160, 64);
		shop.selected = Texs("weaponSelected", 6, 128, 96);
		shop.tabs = new[] { Tex("weaponsTab", 128, 48), Tex("powerupsTab", 128, 48), Tex("tab3", 128, 48) };
		shop.achievements = Tex("achievementsTab", 128, 48);
		shop.buy = Texs("buy", 2, 100, 50);
		shop.sels = Texs("level", 6, 94, 32);
		// Texs names from 1; renaming gives level0 to level5, so each name matches its index.
		for (int i = 0; i < 6; i++) shop.sels[i].name = "level" + i;
		shop.sounds = Clips("shop", 6);
		shop.customGuiStyle = new GUIStyle();
		shop.music = music;
		shop.credits = Text("credits", 0, 0, "", shopTex.gameObject).gameObject;
		shop.message = Text("shopMessage", 0, 0, "Not enough credits", shopTex.gameObject).gameObject;
		shop.iOSNative = intro.iOSNative;
		shop.iAds = ads;
		shop.highScores = highscores;
		intro.shop = shop.gameObject;

		intro.helpBut = Gui("helpButton", Tex("help", 64, 64), 20, 20, 2).gameObject;
		intro.helpScreen = Gui("helpScreen", Tex("helpScreen", 824, 568), 100, 100, 3).gameObject;
		GUITexture musicButton = Gui("musicButton", Tex("musicOff", 64, 64), 100, 20, 2);
		musicMenuButton mb = musicButton.gameObject.AddComponent<musicMenuButton>();
		mb.type = "menu";
		mb.norm = Tex("musicOff", 64, 64);
		mb.over = Tex("musicOn", 64, 64);
		GUITexture customize = Gui("customizeButton", Tex("customize", 64, 64), 940, 20, 2);
		customize.gameObject.AddComponent<customizeButtonSccript>().shop = shop.gameObject;

		foreach (string b in new[] { "play", "quit", "multi" })
		{
			// Play is centred, since 412 + 200 / 2 = 512, half of 1024; quit sits at x 104 and
			// multi at 720, all 520 up.
			GUITexture tex = Gui(b + "Button", Tex(b, 200, 80), b == "play" ? 412 : b == "quit" ? 104 : 720, 520, 2);
			playButtonScript pb = tex.gameObject.AddComponent<playButtonScript>();
			pb.btype = b;
			// The cast holds because Gui was given a Texture2D made by Tex.
			pb.norm = (Texture2D)tex.texture;
			pb.over = Tex(b + "Over", 200, 80);
			pb.iAds = ads;
			pb.shop = shop.gameObject;
			pb.iOSNative = intro.iOSNative;
			pb.adv = control;
		}
	}

	public static void Game()
	{
		// Tagged setup, because gunScript finds the definitions by this tag at each shot.
		GameObject setupGo = Go("setup", 0, -11, 0, null, "setup");
		setupScript setup = setupGo.AddComponent<setupScript>();
		setup.liteVersion = lite;
		setup.playerGun = 1;
		setup.enemyNames = new[] { "Creeper", "Bug", "Boar", "Creeper Evolved", "Spider" };
		setup.enemyAddList = new[] { 1, 2, 4, 6, 7 };
		setup.helpMess = new[] { "Creepers spit and slap: shoot them first", "Bugs sting from above", "Boars charge: step aside",
			"Hit the spider's head", "Evolved creepers are tougher", "Spiders spit and slap", "Shoot the worm's open mouth" };
		// Twenty-five general sounds come first, then one named after each enemy, so index 25 is
		// Creeper and index 29 is Spider.
		List<AudioClip> sounds = new List<AudioClip>(Clips("sound", 25));
		foreach (string n in setup.enemyNames) sounds.Add(Clip(n));
		setup.sounds = sounds.ToArray();
		setup.music = Clips("music", 2);
		GameObject music = Go("musicPlayer", 0, 0, 0);
		music.AddComponent<AudioSource>();
		setup.musicPlayer = music;

		// the level: the ground "part1:scape" (its top at y -12) round a pit behind the Player, walls, the boss's proxy
		float[][] grounds = { new[] { 0f, 27.5f, 100, 85 }, new[] { 0f, -35.5f, 100, 29 }, new[] { -26.5f, -18, 47, 6 }, new[] { 26.5f, -18, 47, 6 } };
		foreach (float[] g in grounds) Go("part1:scape", g[0], -12.5f, g[1]).AddComponent<BoxCollider>().size = new Vector3(g[2], 1, g[3]);
		// Each wall is 10 high around y -7, so it spans y -12 to -2. Two run along z at x -50 and
		// 50, and two run along x at z -50 and 70.
		float[][] walls = { new[] { -50f, 10, 1, 120 }, new[] { 50f, 10, 1, 120 }, new[] { 0f, -50, 100, 1 }, new[] { 0f, 70, 100, 1 } };
		foreach (float[] w in walls) Go("part1:wall", w[0], -7, w[1]).AddComponent<BoxCollider>().size = new Vector3(w[2], 10, w[3]);
		GameObject proxy = Go("part1:bossProxy", 16.5f, -9, 51.1f);
		proxy.layer = LayerMask.NameToLayer("cpuProxy");
		proxy.AddComponent<BoxCollider>().size = new Vector3(6, 6, 6);
		// The boss proxy's collider starts disabled.
		proxy.collider.enabled = false;

		// markers on the ground in front of the Player
		for (int i = 1; i <= 5; i++) Go("rs" + i, -9 + 3 * i, -11, i % 2 == 1 ? 12 : 14);
		for (int i = 1; i <= 3; i++) Go("b" + i, -8 + 4 * i, -9, 11);
		Go("br1", 7, -11, 1);
		Go("sp1", 0.3f, -11, 8);
		Go("sp2", 5, -11, 10);
		// p1 is at x 0 and the rest alternate sides: p2 at -3, p3 at 3, p4 at -6, p5 at 6.
		for (int i = 1; i <= 5; i++) Go("p" + i, i == 1 ? 0 : i % 2 == 0 ? -3 * (i / 2) : 3 * (i / 2), -11, 4);
		// w1 to w6 sit at x -5 to 5 in steps of 2.
		for (int i = 1; i <= 6; i++) Go("w" + i, -7 + 2 * i, -11, 7);
		Go("bs", 16.5f, -2.3f, 51.1f);
		Vector3[] holes = { new Vector3(0, -11, 18), new Vector3(18, -11, 0), new Vector3(-12.7f, -11, -12.7f), new Vector3(-18, -11, 0) };
		for (int i = 0; i < 4; i++) Go("wrm" + (i + 1), holes[i].x, holes[i].y, holes[i].z);
		Go("cutscenePos", 0, -11, 30);
		Go("transformer", 0, 0, 0).AddComponent<transScript>();
		Go("transTarg", 0, 0, 0);

		// the Player, its camera and guns
		GameObject playerGo = Go("Player", 0, -11, 0, null, "Player");
		playerGo.layer = LayerMask.NameToLayer("Player");
		playerGo.AddComponent<CharacterController>();
		playerGo.AddComponent<CharacterMotor>();
		touchScript touch = playerGo.AddComponent<touchScript>();
		playerScript player = playerGo.AddComponent<playerScript>();
		playerGo.AddComponent<smoothMouse>();
		playerGo.AddComponent<AudioSource>();
		// "Main Camera" is the pivot that tilts; the camera itself and the guns hang under it
		GameObject pivot = Go("Main Camera", 0, 0.7f, 0, playerGo);
		pivot.AddComponent<smoothMouse>().tilt = true;
		touch.cameraPivot = pivot.transform;
		// The camera under the pivot carries the MainCamera tag, not the pivot named Main Camera.
		GameObject cam = Go("viewCamera", 0, 0, 0, pivot, "MainCamera");
		Camera playerCam = cam.AddComponent<Camera>();
		playerCam.fieldOfView = 45;
		cam.AddComponent<nativeServices>();
		GameObject guns = Go("playerGun", 0, 0, 0, pivot);
		player.gunLightGo = Go("gunLight", 0, 0, 0.5f, guns);
		player.gunLightGo.AddComponent<Light>();
		GameObject bullet = Bullet();
		foreach (string g in new[] { "pistol", "rifle" })
		{
			GameObject model = Go(g, 0.3f, -0.3f, 0.4f, guns);
			model.transform.localRotation = Quaternion.Euler(0, 180, 0);
			// The shoot clip's length sets the fire rate, because gunScript will not fire while it
			// plays: at most 4 shots a second for the pistol and 10 for the rifle.
			Anim(model, "idle*", "walk*", "switch=0.5", g == "pistol" ? "shoot=0.25" : "shoot=0.1", "jump", "load", "blasted");
			Renders<SkinnedMeshRenderer>(model, 1);
			Renders<SkinnedMeshRenderer>(Go("hands", 0, 0, 0, model), 1);
			Go("barrel", 0, 0, -0.6f, model);
			Go("gflash", 0, 0, -0.7f, model);
			gunScript gun = model.AddComponent<gunScript>();
			gun.bullet = bullet;
			// Indexed by gun id. Ids start at 1, since gunScript also reads dmgVals at gunId - 1,
			// and entry 0 holds 0.
			gun.damage = new[] { 0, 5, 6, 5, 15, 10, 6 };
			model.AddComponent<AudioSource>();
		}
		player.gunIds = new[] { 1, 1, 1, 2, 2, 2, 2 };
		AudioClip[] steps = Clips("step", 4);
		player.jumpSound = Clip("jump");
		player.leftFootSound = steps[0];
		player.rightFootSound = steps[1];
		player.leftHardSound = steps[2];
		player.rightHardSound = steps[3];
		player.pdown = Clip("powerDown");
		player.playerSounds = Clips("hurt", 4);
		player.playerCam = playerCam;

		GameObject cutCam = Go("cutCam", 0, -9, 25);
		player.cutCam = cutCam.AddComponent<Camera>();
		Anim(cutCam, "introPass=8", "worm=5", "bossIntro=5", "bossIntro2=3", "gameOver=5");
		// The cutscene camera starts inactive, after its clips are added.
		cutCam.SetActive(false);
		setup.cameras = new[] { cam, cutCam };

		// the screen
		GUITexture fader = FullScreen("fader", 0, 1);
		fader.gameObject.AddComponent<fader>();
		setup.faderGo = fader.gameObject;
		GUITexture blood = FullScreen("blood", 0.5f, 0);
		// Red, but still fully transparent.
		blood.color = new Color(1, 0, 0, 0);
		blood.gameObject.AddComponent<bloodScript>();
		player.blood = blood.gameObject;
		Texture cross = Tex("crossHair", 32, 32);
		// The 32-pixel crosshair at 496, 368 is centred on a 1024 by 768 screen: 496 + 16 = 512
		// and 368 + 16 = 384.
		player.crossHair = new[] { Gui("crossHair1", cross, 496, 368).gameObject, Gui("crossHair2", cross, 496, 368).gameObject };

		GameObject hud = Go("hud", 0, 0, 0, null, "hud");
		player.lifeGo = Text("life", 0.05f, 0.95f, "100%", hud).gameObject;
		player.scoreUI = Text("score", 0.45f, 0.95f, "000000", hud).gameObject;
		Text("enemyCount", 0.8f, 0.95f, "", hud);
		Gui("boss", Tex("bossLife", 128, 32), 20, 640, 1, hud);
		Text("blife", 0.05f, 0.85f, "", hud);
		GUITexture radar = Gui("radar", Tex("radar", 128, 128), 0, 0, 1, hud);
		Texture[] mobile = { Tex("jump", 128, 128), Tex("shoot", 128, 128), Tex("pause", 64, 64) };
		touch.jumpButton = Gui("Jump", mobile[0], 0, 0, 1, hud);
		touch.shootButton = Gui("Shoot", mobile[1], 0, 0, 1, hud);
		// Pause sits 20 pixels in from the top-right corner: 940 + 64 = 1004 and 684 + 64 = 748.
		touch.pauseButton = Gui("Pause", mobile[2], 940, 684, 1, hud);
		setup.buttons = new[] { touch.jumpButton.gameObject, touch.shootButton.gameObject };
		// the desktop build has no mobile buttons, so no adjusters for them
		setup.adjusters = setupScript.playMode == "mobile" ? new[] { Gui("jumpAdjuster", mobile[0], 0, 0, 4).gameObject, Gui("shootAdjuster", mobile[1], 0, 0, 4).gameObject } : new GameObject[0];

		Text("message", 0.5f, 0.55f, "");
		Text("subMessage", 0.5f, 0.45f, "");
		setup.continueText = Text("continueText", 0.5f, 0.3f, "").gameObject;
		// A z of 5 puts it ahead of the HUD elements, which sit at z 1.
		GUITexture cont = Gui("continueButton", Tex("continue", 200, 80), 412, 150, 5);
		continueButton cb = cont.gameObject.AddComponent<continueButton>();
		cont.gameObject.AddComponent<AudioSource>();
		cb.norm = (Texture2D)cont.texture;
		cb.say = Clip("newBest");
		cb.scored = Text("continueScore", 0.5f, 0.4f, "").gameObject;
		// Built but disabled, so it stays off screen until something enables it.
		Gui("fullVersion", Tex("fullVersion", 400, 200), 312, 200, 5).enabled = false;
		Text("escText", 0.5f, 0.05f, "Press Escape for options").gameObject.AddComponent<EscScript>();
		Text("best", 0.8f, 0.9f, "");
		typeText help = Text("helpText", 0.5f, 0.8f, "").gameObject.AddComponent<typeText>();
		help.mobileText = "Drag the jump and shoot buttons to move them";
		help.desktopText = "Move the mouse to look, hold the button to shoot";

		Texture[] pause = { Tex("resume", 200, 80), Tex("exit", 200, 80), Tex("musicOff", 64, 64), Tex("slider", 400, 32), Tex("sliderButton", 64, 32) };
		GUITexture resume = Gui("resumeButton", pause[0], 412, 450, 5);
		resume.gameObject.AddComponent<menuPlay>().norm = (Texture2D)pause[0];
		GUITexture exit = Gui("exitButton", pause[1], 412, 350, 5);
		exit.gameObject.AddComponent<menuExit>().norm = (Texture2D)pause[1];
		GUITexture musicButton = Gui("musicButton", pause[2], 480, 270, 5);
		musicMenuButton mb = musicButton.gameObject.AddComponent<musicMenuButton>();
		mb.type = "game";
		mb.norm = (Texture2D)pause[2];
		mb.over = Tex("musicOn", 64, 64);
		GUITexture slider = Gui("slider", pause[3], 312, 200, 5);
		// The slider's button starts at the same inset as its track but one z higher, so the mouse
		// order puts it first.
		GUITexture sliderButton = Gui("sliderButton", pause[4], 312, 200, 6);
		sliderScript ss = slider.gameObject.AddComponent<sliderScript>();
		ss.button = sliderButton.gameObject;
		ss.slider = slider.gameObject;
		// The pause menu as one group, in this order: resume, exit, music, slider and slider
		// button.
		setup.menu = new[] { resume.gameObject, exit.gameObject, musicButton.gameObject, slider.gameObject, sliderButton.gameObject };
		setup.messSliders = new[] { Go("messSliderLeft", 0, 0, 0), Go("messSliderRight", 0, 0, 0) };
		Anim(setup.messSliders[0], "slideLeft=0.25");
		Anim(setup.messSliders[1], "slideRight=0.25");

		GameObject radarCam = Go("radarCam", 0, 20, 10);
		radarCam.AddComponent<Camera>();
		radarScript rs = radarCam.AddComponent<radarScript>();
		rs.hud = radar.gameObject;
		rs.radarDot = Prefab("radarDot");
		Renders<MeshRenderer>(rs.radarDot, 1);
		Services("googlePlay");
		setup.winAd = Services("winAd");

		Pickups(setup);
		Enemies(setup, bullet);
	}

	static GameObject Bullet()
	{
		// Bullets go on the Bullet layer and fly without gravity. Each Prefab call makes a new
		// object, so the bullet's dust is separate from the dust of the rock shot and the boar.
		GameObject bullet = Prefab("bullet", null, "Bullet");
		Body<SphereCollider>(bullet, 0).radius = 0.1f;
		bullet.rigidbody.useGravity = false;
		bulletScript b = bullet.AddComponent<bulletScript>();
		b.hitSound = Clip("bulletHit");
		b.deflectSound = Clip("deflect");
		b.explodeSound = Clip("explode");
		b.sparks = Prefab("sparks");
		b.spark = Prefab("spark");
		b.splat = Prefab("splat");
		b.dust = Prefab("dust");
		b.explo = Prefab("explosion");
		return bullet;
	}

	static GameObject Shot()
	{
		// Enemy shots go on the Spew layer and, unlike the bullet, keep gravity.
		GameObject shot = Prefab("rockShot", null, "Spew");
		Body<SphereCollider>(shot, 0).radius = 0.2f;
		rockShotScript r = shot.AddComponent<rockShotScript>();
		r.hitSound = Clip("splash");
		r.dust = Prefab("dust");
		return shot;
	}

	static void Pickups(setupScript setup)
	{
		// Parked at y -100, 88 units below the ground's top.
		GameObject pickup = Go("powerup", 0, -100, 0);
		BoxCollider box = pickup.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1.5f, 2, 1.5f);
		pickup.AddComponent<AudioSource>();
		powerupScript pups = pickup.AddComponent<powerupScript>();
		pups.pupNames = new[] { "Health", "Shield", "Damage" };
		pups.nameSounds = Clips("pupName", 3);
		// There is only one pickup sound, pupSound0.
		pups.sounds = Clips("pupSound", 1);
		pups.pups = Go("pups", 0, 0, 0, pickup);
		foreach (string n in pups.pupNames) Renders<MeshRenderer>(Go(n, 0, 0, 0, pups.pups), 1);

		GameObject weapon = Go("weapons", 0, -100, 0);
		box = weapon.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.size = new Vector3(1.5f, 2, 1.5f);
		weapon.AddComponent<AudioSource>();
		weaponsScript weps = weapon.AddComponent<weaponsScript>();
		weps.weaponNames = new[] { "Pistol", "Magnum", "Assault Rifle", "Sniper Rifle", "Rocket Launcher", "Minigun" };
		weps.nameSounds = Clips("weaponName", 6);
		weps.sounds = Clips("weaponSound", 4);
		// Six meshes, weapon1 to weapon6, as children of weapons, one for each of the six
		// weaponNames.
		for (int i = 1; i <= 6; i++) Renders<MeshRenderer>(Go("weapon" + i, 0, 0, 0, weapon), 1);
	}

	static void Enemies(setupScript setup, GameObject bullet)
	{
		// One rock shot, one shadow and one splat serve every enemy below that uses them.
		GameObject shot = Shot(), shadow = Prefab("shadow"), splat = Prefab("splat");
		string[] creeperClips = { "creeperWalk*", "creeperJump", "creeperShoot", "creeperDrop*", "creeperSlap", "creeperDie", "creeperRage=2" };
		string[] spiderClips = { "spiderWalk*", "spiderDrop*", "spiderShoot", "spiderSlap", "spiderSpew=3", "spiderDie" };

		GameObject creeper = Prefab("creeperPrefab", "Enemy", "Creeper");
		Body<CapsuleCollider>(creeper, 0);
		creeper.rigidbody.mass = 5;
		creeperScript cs = creeper.AddComponent<creeperScript>();
		// The creeper and evolved creeper skins are each an 18-transform chain: the skin, root,
		// then bone2 to bone17.
		cs.skinGo = new[] { Skin("creeperSkin", 18, 2, new[] { "root" }, creeperClips), Skin("creeperEvolvedSkin", 18, 2, new[] { "root" }, creeperClips) };
		cs.shadow = shadow;
		cs.splat = splat;
		cs.screech = Clip("screech");
		// Both steps share one clip.
		cs.leftStep = cs.rightStep = Clip("creeperStep");
		cs.slapSound = Clip("slap");
		cs.evolveSound = Clip("evolve");
		cs.dieSound = Clip("creeperDie");
		cs.chargeSound = Clip("charge");
		cs.materials = Mats(2);
		cs.materials2 = Mats(2);
		cs.maxLife = 8;
		cs.evolveFX = Prefab("evolveFX");
		cs.spew = shot;

		GameObject bug = Prefab("bugPrefab", "Enemy", "bug");
		Body<SphereCollider>(bug, 0).radius = 0.8f;
		bugScript bs = bug.AddComponent<bugScript>();
		bs.skinGo = Skin("bugSkin", 3, 3, new string[0], "bugIdle*", "bugReady", "bugAttack=1.5", "bugHit=0.3");
		bs.splat = splat;
		bs.sounds = Clips("bug", 6);
		bs.materials = Mats(2);
		bs.shadow = shadow;

		GameObject boar = Prefab("boarPrefab", "Enemy", "boar");
		Body<CapsuleCollider>(boar, 0);
		boarScript br = boar.AddComponent<boarScript>();
		br.skinGo = Skin("boarSkin", 3, 1, new string[0], "boarIdle*", "boarTrot*", "boarRun*", "boarPaw=2", "boarAttack", "boarDie");
		br.shadow = shadow;
		br.splat = splat;
		br.sounds = Clips("boar", 6);
		br.materials = Mats(2);
		br.maxLife = 30;
		br.dust = Prefab("dust");

		// The spider uses the Creeper layer as well.
		GameObject spider = Prefab("spiderPrefab", "Enemy", "Creeper");
		Body<CapsuleCollider>(spider, 0);
		spiderScript sp = spider.AddComponent<spiderScript>();
		sp.skinGo = Skin("spiderSkin", 3, 1, new string[0], spiderClips);
		sp.shadow = shadow;
		sp.spew = shot;
		sp.sounds = Clips("spider", 4);
		sp.materials = Mats(2);
		setup.enemyPrefabs = new[] { creeper, bug, boar, spider };

		GameObject beetle = Prefab("beetlePrefab", "Enemy", "beetle");
		Body<SphereCollider>(beetle, 0).radius = 0.4f;
		beetle.rigidbody.useGravity = false;
		beetleScript bt = beetle.AddComponent<beetleScript>();
		bt.skin = Skin("beetleSkin", 2, 1, new string[0], "beetleFly*", "Default LW Animation");
		// The beetle's skin prefab carries the beetles tag, not the beetle itself.
		bt.skin.tag = "beetles";
		bt.sounds = Clips("beetle", 2);
		bt.splat = splat;

		// The boss has no tag and sits on the cpuProxy layer, like the level's boss proxy.
		GameObject boss = Prefab("spiderBoss", null, "cpuProxy");
		Body<CapsuleCollider>(boss, 0).radius = 1.5f;
		bossScript bo = boss.AddComponent<bossScript>();
		bo.skinGo = Skin("bossSkin", 5, 2, new[] { "root", "body", "head" }, spiderClips);
		// In the chain bossSkin, root, body, head, index 3 is head, so this puts head 2.5 up and
		// 1.5 forward of body.
		bo.skinGo.GetComponentsInChildren(typeof(Transform))[3].transform.localPosition = new Vector3(0, 2.5f, 1.5f);
		bo.shadow = shadow;
		GameObject hit = Prefab("hitPoint", "Enemy");
		hit.AddComponent<SphereCollider>().radius = 1;
		hit.AddComponent<hitPointScript>();
		bo.hitPoint = hit;
		bo.materials = Mats(2);
		bo.skin = Mats(2);
		bo.beetle = beetle;
		bo.maxLife = 45;
		bo.sounds = Clips("boss", 4);
		bo.spew = shot;
		setup.boss = boss;
		setup.bossSkin = Skin("bossIntroSkin", 2, 2, new string[0], spiderClips);
		setup.bossMaterial = new Material { name = "bossMaterial" };

		GameObject worm = Prefab("worm", "Enemy", "wormMouth");
		worm.AddComponent<SphereCollider>().radius = 1.5f;
		worm.AddComponent<AudioSource>();
		wormScript wo = worm.AddComponent<wormScript>();
		wo.sounds = Clips("worm", 7);
		// The worm's life is set directly to 400, where the other enemies get a maxLife.
		wo.life = 400;
		wo.skinGo = Skin("wormSkin", 3, 1, new[] { "neck", "upjaw" }, "idle*", "slam=3", "down", "up", "shoot", "bite=2", "spit=3", "die=3");
		// In the chain wormSkin, neck, upjaw, index 2 is upjaw, which moves to 0.5 up and 0.5
		// forward of neck.
		wo.skinGo.GetComponentsInChildren(typeof(Transform))[2].transform.localPosition = new Vector3(0, 0.5f, 0.5f);
		wo.materials = Mats(2);
		wo.spew = shot;
		wo.beetle = beetle;
		wo.cloud = Prefab("cloud");
		wo.wave = Prefab("shockwave");
		wo.creeper = creeper;
		wo.spider = spider;
		setup.boss2 = worm;
		setup.boss2Skin = Skin("wormIntroSkin", 2, 1, new string[0], "idle*");

		List<GameObject> models = new List<GameObject>();
		foreach (string n in new[] { "creeperModel", "bugModel", "boarModel", "evolvedModel", "spiderModel" })
			models.Add(Skin(n, 2, 1, new string[0], n == "boarModel" ? "boarIdle*" : n == "spiderModel" ? "spiderSpew*" : "idle*"));
		setup.enemyModels = models.ToArray();
		setup.shadGo = shadow;
	}
}
