/// <summary>
/// Runs a level's game loop. Awake reads saved settings and progress from PlayerPrefs, and then
/// startGame either plays a new-enemy cutscene or goes straight to nextWave. Each later step is
/// chained through Invoke calls and coroutines: nextWave, waveStart, updateKills on each kill,
/// slowMoEnd, preWave, then newEnemy or endCutScene, and back to nextWave. Waves 5 and 8 branch
/// into boss intro sequences. The static fields gameState, fading, isPaused and enemies hold shared
/// state that Update polls every frame to drive fades, the cursor, the pause-menu control adjusters
/// and the wave timer.
/// </summary>
[System.Serializable]
[UnityEngine.RequireComponent(typeof(UnityEngine.AudioSource))]
public class setupScript : UnityEngine.MonoBehaviour {
    public bool liteVersion;
    public bool macGameStore;
    public int playerGun;
    public int musicTrack;
    public UnityEngine.GameObject musicPlayer;
    public int testWave;
    public UnityEngine.GameObject faderGo;
    public UnityEngine.GameObject[] enemyPrefabs;
    public UnityEngine.GameObject[] enemyModels;
    public string[] enemyNames;
    /// <summary>
    /// Wave numbers at which each new enemy is introduced. The entry at enemyNamesCtr is compared
    /// with wave in startGame and preWave, so it must line up with enemyNames and enemyModels at
    /// the same index.
    /// </summary>
    public int[] enemyAddList;
    /// <summary>
    /// Index 0 is the play camera and index 1 is the cutscene camera that switchCam toggles and the
    /// intro animations run on. cameras[0] also receives the ad messages.
    /// </summary>
    public UnityEngine.GameObject[] cameras;
    public UnityEngine.GameObject[] menu;
    /// <summary>
    /// Draggable copies of buttons, shown while paused. adjusters[i] mirrors buttons[i]; index 0
    /// saves under jbx/jby and index 1 under sbx/sby.
    /// </summary>
    public UnityEngine.GameObject[] adjusters;
    public UnityEngine.GameObject[] buttons;
    /// <summary>
    /// Played by fixed index throughout, and also searched by clip name in getSound, so both the
    /// order and the clip names matter.
    /// </summary>
    public UnityEngine.AudioClip[] sounds;
    public UnityEngine.AudioClip[] music;
    public UnityEngine.Transform enemyModelPos;
    public UnityEngine.GameObject boss;
    public UnityEngine.GameObject bossSkin;
    public UnityEngine.Material bossMaterial;
    public UnityEngine.GameObject boss2;
    public UnityEngine.GameObject boss2Skin;
    public UnityEngine.GameObject continueText;
    /// <summary>
    /// Hint lines shown in submess. They are indexed by helpCtr for new enemies, and directly at 3
    /// and 6 for the two bosses.
    /// </summary>
    public string[] helpMess;
    public UnityEngine.GameObject shadGo;
    public UnityEngine.GameObject[] messSliders;
    public UnityEngine.GameObject winAd;
    /// <summary>
    /// Spawned enemy objects for the current wave. setupEnemyList rebuilds the list and
    /// removeEnemyList empties it.
    /// </summary>
    [UnityEngine.HideInInspector]
    public System.Collections.ArrayList enemyList = new System.Collections.ArrayList();
    [UnityEngine.HideInInspector]
    public monster Monster = new monster();
    [UnityEngine.HideInInspector]
    public UnityEngine.GameObject cpuProxy;
    [UnityEngine.HideInInspector]
    public int creeperPos;
    /// <summary>
    /// Set to the number of creepers spawned in spawnCreeper (5); creeperPos is reset to 1 there.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int creeperPosMax;
    /// <summary>
    /// Current wave, 1 to 8. Waves 5 and 8 are boss waves with no regular enemies.
    /// </summary>
    [UnityEngine.HideInInspector]
    public int wave = 1;
    [UnityEngine.HideInInspector]
    public int bestScore;
    [UnityEngine.HideInInspector]
    public UnityEngine.GUIText mess;
    [UnityEngine.HideInInspector]
    public bool demoEnd;
    /// <summary>
    /// Integers parsed in Awake by getVals from the comma-separated PlayerPrefs strings av, dv and
    /// pv.
    /// </summary>
    [UnityEngine.HideInInspector]
    public UnityScript.Lang.Array ammoVals = new UnityScript.Lang.Array();
    [UnityEngine.HideInInspector]
    public UnityScript.Lang.Array dmgVals = new UnityScript.Lang.Array();
    [UnityEngine.HideInInspector]
    public UnityScript.Lang.Array pupVals = new UnityScript.Lang.Array();
    /// <summary>
    /// Static state string read every frame by Update. The cutscene value is written both as
    /// cutScene and as cutscene, which is why comparisons against it use ToLower.
    /// </summary>
    [System.NonSerialized]
    public static string gameState = "playGame";
    /// <summary>
    /// While this is 1, Update sends fadeIn to faderGo every frame; while it is -1, Update sends
    /// fadeOut. Any other value sends nothing.
    /// </summary>
    [System.NonSerialized]
    public static int fading = 1;
    /// <summary>
    /// mobile keeps the on-screen Jump, Shoot and Pause controls; desktop also makes Update manage
    /// cursor visibility and locking.
    /// </summary>
    [System.NonSerialized]
    public static string playMode = "mobile";
    private UnityEngine.GameObject playerGo;
    private playerScript playerSc;
    private UnityEngine.GUIText submess;
    private UnityEngine.GameObject cam;
    private int enemyNamesCtr = 0;
    private bool cutRotate;
    private UnityEngine.GameObject cutRotGo;
    private UnityEngine.GameObject enemyModel;
    /// <summary>
    /// Seconds spent in the current wave, counted only while unpaused and in playGame. showTime
    /// compares it against waveTimeBonus.
    /// </summary>
    private float waveTime;
    private int waveTimeBonus;
    /// <summary>
    /// Countdown shown after game over. continueGame takes it from 9 down to 0 and then loads the
    /// menu.
    /// </summary>
    private int continueCounter = 9;
    private int helpCtr;
    private UnityEngine.GameObject shad;
    /// <summary>
    /// Read from PlayerPrefs key a. When it is 0, preWave asks cameras[0] to load an ad.
    /// </summary>
    private int payed;
    /// <summary>
    /// True from the last kill of a wave until waveStart, so closing the pause menu in that gap
    /// neither sets gameState back to playGame nor restarts the music.
    /// </summary>
    private bool noWave;
    /// <summary>
    /// Kills still needed in the current wave. updateKillCounter displays it and updateKills counts
    /// it down.
    /// </summary>
    [System.NonSerialized]
    public static int enemies;
    [System.NonSerialized]
    public static bool isPaused = false;
    [System.NonSerialized]
    public static object device = null;
    public virtual void Awake() {
        ammoVals = this.getVals(UnityEngine.PlayerPrefs.GetString("av"));
        dmgVals = this.getVals(UnityEngine.PlayerPrefs.GetString("dv"));
        pupVals = this.getVals(UnityEngine.PlayerPrefs.GetString("pv"));
        // GetFloat returns 0 for a missing key, so the first run stores the default drag of 30.
        float drag = UnityEngine.PlayerPrefs.GetFloat("drag");
        if (drag == 0) drag = 30;
        UnityEngine.PlayerPrefs.SetFloat("drag", drag);
        // Non-mobile play removes the touch controls. Mobile play restores their saved positions
        // one second later through setButtons.
        if (playMode != "mobile") removeMobile(); else {
            if (device == null) device = "iPad";
            Invoke("setButtons", 1);
        }
        payed = UnityEngine.PlayerPrefs.GetInt("a");
        playerGo = UnityEngine.GameObject.FindWithTag("Player");
        playerSc = (playerScript)(playerGo.GetComponent(typeof(playerScript)));
        cam = UnityEngine.GameObject.FindWithTag("MainCamera");
        enemyModelPos = UnityEngine.GameObject.Find("cutscenePos").transform;
        mess = UnityEngine.GameObject.Find("message").guiText;
        mess.enabled = false;
        submess = UnityEngine.GameObject.Find("subMessage").guiText;
        submess.enabled = false;
        showMenu(false);
        // Statics persist across scene loads, so a pause left over from an earlier game is cleared
        // here.
        isPaused = false;
        // A saved wave of 0 starts at 1, and a saved wave of 3 resumes at 2. A positive testWave
        // overrides both.
        wave = UnityEngine.PlayerPrefs.GetInt("wave", 1);
        if (wave == 0) wave = 1;
        if (wave == 3) wave = 2;
        if (testWave > 0) wave = testWave;
        // The saved wave is cleared right after reading, so a later load starts at wave 1 unless a
        // new value is stored first.
        UnityEngine.PlayerPrefs.SetInt("wave", 0);
        bestScore = UnityEngine.PlayerPrefs.GetInt("best", 0);
        if (bestScore == 0) UnityEngine.PlayerPrefs.SetInt("best", bestScore);
        startGame();
        cpuProxy = UnityEngine.GameObject.Find("part1:bossProxy");
    }
    public virtual void loadWinAd() {
        winAd.SendMessage("loadAd");
    }
    /// <summary>
    /// Maps the starting wave to its enemyNamesCtr (wave 2 gives 1, 4 gives 2, 6 gives 3, 7 gives
    /// 4, otherwise 0), so a resumed game skips the intros of enemies already met. When wave equals
    /// that entry of enemyAddList, the new-enemy cutscene runs first and its chain ends in
    /// nextWave. Otherwise nextWave is called at once.
    /// </summary>
    public virtual void startGame() {
        helpCtr = 0;
        enemyNamesCtr = 0;
        if (wave == 2) enemyNamesCtr = 1;
        if (wave == 4) enemyNamesCtr = 2;
        if (wave == 6) enemyNamesCtr = 3;
        if (wave == 7) enemyNamesCtr = 4;
        if (wave == enemyAddList[enemyNamesCtr]) StartCoroutine(showNewEnemy()); else nextWave();
        setupEnemyList();
    }
    public virtual void Update() {
        if (fading == 1) faderGo.SendMessage("fadeIn", 0.3f);
        if (fading == -1) faderGo.SendMessage("fadeOut", 0.3f);
        // After the end-of-demo screen, any click opens one of two store pages, chosen by
        // macGameStore, and quits.
        if (demoEnd) {
            if (UnityEngine.Input.GetMouseButtonDown(0)) {
                if (macGameStore) UnityEngine.Application.OpenURL("http://www.macgamestore.com/product/0000/Frantic/"); else UnityEngine.Application.OpenURL("https://itunes.apple.com/us/app/frantic/id000000000?ls=1&mt=12");
                UnityEngine.Application.Quit();
            }
            if (playMode == "desktop") {
                UnityEngine.Screen.showCursor = true;
                UnityEngine.Screen.lockCursor = false;
            }
        } else {
            if (!isPaused && gameState == "playGame") {
                if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Escape)) pauseGame();
                // The wave timer advances with scaled time, so slow motion slows it and a pause
                // stops it.
                waveTime = waveTime + UnityEngine.Time.deltaTime;
            }
            // On desktop the cursor is shown and free while paused, on game over or in a cutscene,
            // and hidden and locked otherwise. The else belongs to the inner condition, so mobile
            // play never touches the cursor.
            if (playMode == "desktop") if (isPaused || gameState == "gameOver" || gameState.ToLower() == "cutscene") {
                UnityEngine.Screen.showCursor = true;
                UnityEngine.Screen.lockCursor = false;
            } else {
                UnityEngine.Screen.showCursor = false;
                UnityEngine.Screen.lockCursor = true;
            }
            // Orbits the cutscene camera around the last killed enemy at 5 degrees per scaled
            // second during the wave-complete shot.
            if (cutRotate) cameras[1].transform.RotateAround(cutRotGo.transform.position, UnityEngine.Vector3.up, 5 * UnityEngine.Time.deltaTime);
            // While waiting between waves, enemy skins are kept hidden every frame until waveStart
            // shows them.
            if (gameState == "waiting") showEnemies(false);
            if (gameState == "gameOver") continueText.guiText.enabled = true; else continueText.guiText.enabled = false;
            if (isPaused) {
                // While paused, dragging an adjuster centres its texture on the pointer. x is
                // accepted only strictly between half the screen width plus the texture width and
                // the screen width minus the texture width: on a 1024-wide screen with a 100-wide
                // texture that is 612 to 924. Accepted values are saved, and the break stops after
                // the first adjuster found under the pointer.
                for (var i = 0; i < adjusters.Length; i++) {
                    if (adjusters[i].guiTexture.GetScreenRect().Contains(UnityEngine.Input.mousePosition) && UnityEngine.Input.GetMouseButton(0)) {
                        float tx = UnityEngine.Input.mousePosition.x - adjusters[i].guiTexture.pixelInset.width / 2;
                        float sxMin = UnityEngine.Screen.width / 2 + adjusters[i].guiTexture.pixelInset.width;
                        float sxMax = UnityEngine.Screen.width - adjusters[i].guiTexture.pixelInset.width;
                        float ty = UnityEngine.Input.mousePosition.y - adjusters[i].guiTexture.pixelInset.height / 2;
                        float syMax = UnityEngine.Screen.height - adjusters[i].guiTexture.pixelInset.height * 2;
                        float syMin = adjusters[i].guiTexture.pixelInset.height - adjusters[i].guiTexture.pixelInset.height;
                        if (tx > sxMin && tx < sxMax) {
                            var xRect = adjusters[i].guiTexture.pixelInset;
                            xRect.x = tx;
                            adjusters[i].guiTexture.pixelInset = xRect;
                            if (i == 0) UnityEngine.PlayerPrefs.SetInt("jbx", (int)tx);
                            if (i == 1) UnityEngine.PlayerPrefs.SetInt("sbx", (int)tx);
                        }
                        if (ty > syMin && ty < syMax) {
                            var yRect = adjusters[i].guiTexture.pixelInset;
                            yRect.y = ty;
                            adjusters[i].guiTexture.pixelInset = yRect;
                            if (i == 0) UnityEngine.PlayerPrefs.SetInt("jby", (int)ty);
                            if (i == 1) UnityEngine.PlayerPrefs.SetInt("sby", (int)ty);
                        }
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Opens the menu and freezes scaled time. While isPaused is true, Update skips the Escape
    /// check and the wave timer.
    /// </summary>
    public virtual void pauseGame() {
        isPaused = true;
        showMenu(true);
        playerSc.sights(false);
        playerGo.SendMessage("disableController");
        UnityEngine.Time.timeScale = 0;
    }
    /// <summary>
    /// Game-over sequence. It slows time to 0.1, shows GAME OVER, starts the continue countdown,
    /// saves a new best score, and adds the score times 1.25 to the dits credit total: 800 points
    /// add 1000.
    /// </summary>
    public virtual System.Collections.IEnumerator endGame() {
        playerSc.crossHair[0].guiTexture.enabled = false;
        playerSc.crossHair[1].guiTexture.enabled = false;
        this.audio.PlayOneShot(sounds[23]);
        UnityEngine.Time.timeScale = 0.1f;
        mess.enabled = true;
        mess.text = "GAME OVER";
        fading = 1;
        // Invoke timing follows Time.timeScale, so at a scale of 0.1 each 0.1 s tick lasts about
        // one real second.
        InvokeRepeating("continueGame", 0.1f, 0.1f);
        hideHud();
        if (playerSc.score > bestScore) {
            UnityEngine.PlayerPrefs.SetInt("best", playerSc.score);
            bestScore = playerSc.score;
        }
        var credits = UnityEngine.PlayerPrefs.GetInt("dits");
        credits = (int)(credits + playerSc.score * 1.25f);
        UnityEngine.PlayerPrefs.SetInt("dits", credits);
        ((UnityEngine.AudioSource)musicPlayer.GetComponent(typeof(UnityEngine.AudioSource))).enabled = false;
        yield return new UnityEngine.WaitForSeconds(2);
        this.audio.PlayOneShot(sounds[5]);
    }
    /// <summary>
    /// Displays continueCounter and then counts it down. The tick that displays 0 resets the
    /// counter to 9 and loads the menu scene, so ten ticks show 9 down to 0.
    /// </summary>
    public virtual void continueGame() {
        continueText.guiText.text = (continueCounter.ToString());
        this.audio.PlayOneShot(sounds[24]);
        if (continueCounter == 0) {
            continueCounter = 9;
            UnityEngine.Application.LoadLevel("menu");
        } else continueCounter--;
    }
    /// <summary>
    /// Opening the menu dims the fader to 0.3 alpha, pauses the music and sets gamePaused. Closing
    /// it resumes play and music unless noWave is set. In both cases the adjusters then follow opt.
    /// </summary>
    public virtual void showMenu(bool opt) {
        for (var i = 0; i < menu.Length; i++) menu[i].guiTexture.enabled = opt;
        if (opt) {
            musicPlayer.audio.Pause();
            var fader = (UnityEngine.GUITexture)(faderGo.GetComponent(typeof(UnityEngine.GUITexture)));
            var tmpCol = fader.color;
            tmpCol.a = 0.3f;
            fader.color = tmpCol;
            gameState = "gamePaused";
        } else {
            if (!noWave) {
                gameState = "playGame";
                musicPlayer.audio.Play();
            }
        }
        showAdjusters(opt);
    }
    /// <summary>
    /// Pairs adjusters[i] with buttons[i] by index. Opening copies each button's position onto its
    /// adjuster; closing copies the dragged adjuster's position back onto the button. buttons
    /// therefore needs at least as many entries as adjusters.
    /// </summary>
    public virtual void showAdjusters(bool opt) {
        var i = 0;
        for (i = 0; i < adjusters.Length; i++) adjusters[i].guiTexture.enabled = opt;
        if (opt) {
            for (i = 0; i < adjusters.Length; i++) {
                var xTemp = adjusters[i].guiTexture.pixelInset;
                xTemp.x = buttons[i].guiTexture.pixelInset.x;
                adjusters[i].guiTexture.pixelInset = xTemp;
                var yTemp = adjusters[i].guiTexture.pixelInset;
                yTemp.y = buttons[i].guiTexture.pixelInset.y;
                adjusters[i].guiTexture.pixelInset = yTemp;
            }
        } else {
            for (i = 0; i < adjusters.Length; i++) {
                var xTemp = buttons[i].guiTexture.pixelInset;
                xTemp.x = adjusters[i].guiTexture.pixelInset.x;
                buttons[i].guiTexture.pixelInset = xTemp;
                var yTemp = buttons[i].guiTexture.pixelInset;
                yTemp.y = adjusters[i].guiTexture.pixelInset.y;
                buttons[i].guiTexture.pixelInset = yTemp;
            }
        }
    }
    /// <summary>
    /// Restores saved control positions: buttons[1] from sbx/sby and buttons[0] from jbx/jby. An
    /// sbx of 0 is read as never saved, and then neither button moves.
    /// </summary>
    public virtual void setButtons() {
        var bx = UnityEngine.PlayerPrefs.GetInt("sbx", 0);
        if (bx == 0) return;
        var by = UnityEngine.PlayerPrefs.GetInt("sby", 0);
        var xTemp = buttons[1].guiTexture.pixelInset;
        xTemp.x = bx;
        buttons[1].guiTexture.pixelInset = xTemp;
        var yTemp = buttons[1].guiTexture.pixelInset;
        yTemp.y = by;
        buttons[1].guiTexture.pixelInset = yTemp;
        bx = UnityEngine.PlayerPrefs.GetInt("jbx", 0);
        by = UnityEngine.PlayerPrefs.GetInt("jby", 0);
        xTemp = buttons[0].guiTexture.pixelInset;
        xTemp.x = bx;
        buttons[0].guiTexture.pixelInset = xTemp;
        yTemp = buttons[0].guiTexture.pixelInset;
        yTemp.y = by;
        buttons[0].guiTexture.pixelInset = yTemp;
    }
    /// <summary>
    /// Starts the lead-in to the current wave. Waves 5 and 8 spawn the boss prefab, named
    /// bossPrefab so bossFight and slowMoEnd can find it, and start the matching intro 2 s later.
    /// Other waves show the wave banner and call waveStart after 3 s. From wave 3 on an ad is
    /// shown, and enemies is set from the respawn totals in enemyList.
    /// </summary>
    public virtual void nextWave() {
        if (wave == 5 || wave == 8) {
            UnityEngine.GameObject bossGo = null;
            if (wave == 5) {
                Invoke("bossStart", 2);
                bossGo = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(boss, this.transform.position, this.transform.rotation));
                bossGo.name = "bossPrefab";
            }
            if (wave == 8) {
                Invoke("boss2Start", 2);
                bossGo = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(boss2, this.transform.position, this.transform.rotation));
                bossGo.name = "bossPrefab";
            }
        } else {
            StartCoroutine(showMessage("Wave " + wave));
            this.audio.PlayOneShot(sounds[3]);
            Invoke("waveStart", 3);
        }
        if (wave > 2) Invoke("showAd", 1.5f);
        enemies = getEnemyCount();
        updateKillCounter();
    }
    public virtual void showAd() {
        cameras[0].SendMessage("showAd");
    }
    /// <summary>
    /// Worm boss intro. It locks player control, switches to the cutscene camera and plays the worm
    /// animation, places boss2Skin at the scene object wrm4 for display, then chains bossAnnounce
    /// at 4 s and boss2Start2 at 5 s, which leads on to boss2Start3 and bossFight.
    /// </summary>
    public virtual void boss2Start() {
        playerGo.SendMessage("disableController");
        this.audio.PlayOneShot(sounds[22]);
        faderGo.SendMessage("blacked");
        fading = 1;
        gameState = "cutScene";
        playerSc.sights(false);
        switchCam(true);
        cameras[1].animation.Play("worm");
        Invoke("bossAnnounce", 4);
        UnityEngine.GameObject go = UnityEngine.GameObject.Find("wrm4");
        enemyModel = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(boss2Skin, go.transform.position, go.transform.rotation));
        enemyModel.name = "boss2Prefab";
        Invoke("boss2Start2", 5);
    }
    /// <summary>
    /// Spider boss intro, parallel to boss2Start. The camera plays bossIntro at half speed,
    /// bossAnnounce follows at 2 s and bossStart2 at 5 s.
    /// </summary>
    public virtual void bossStart() {
        playerGo.SendMessage("disableController");
        this.audio.PlayOneShot(sounds[22]);
        faderGo.SendMessage("blacked");
        fading = 1;
        gameState = "cutScene";
        playerSc.sights(false);
        switchCam(true);
        cameras[1].animation.Play("bossIntro");
        cameras[1].animation["bossIntro"].speed = 0.5f;
        mess.enabled = true;
        mess.text = "Boss Fight!";
        this.audio.PlayOneShot(sounds[10]);
        Invoke("bossAnnounce", 2);
        Invoke("bossStart2", 5);
    }
    public virtual void boss2Start2() {
        mess.text = string.Empty;
        Invoke("boss2Start3", 5);
    }
    /// <summary>
    /// Names the worm, fades out, briefly shows hint 6, and hands over to bossFight after 4 s.
    /// </summary>
    public virtual void boss2Start3() {
        StartCoroutine(showMessage("Shock Worm"));
        this.audio.PlayOneShot(sounds[20]);
        fading = -1;
        submess.text = helpMess[6];
        submess.enabled = true;
        Invoke("hideSubmess", 1.75f);
        Invoke("bossFight", 4);
    }
    public virtual void bossAnnounce() {
        StartCoroutine(showMessage("Boss Fight!"));
        this.audio.PlayOneShot(sounds[18]);
    }
    /// <summary>
    /// Lowers the scene object bs by 4.5 units, spawns the boss skin there, and plays the spew
    /// animation alongside the second camera move, both at half speed.
    /// </summary>
    public virtual void bossStart2() {
        mess.text = string.Empty;
        this.audio.PlayOneShot(sounds[17]);
        UnityEngine.GameObject go = UnityEngine.GameObject.Find("bs");
        UnityEngine.Vector3 pos = go.transform.position;
        pos.y = go.transform.position.y - 4.5f;
        go.transform.position = pos;
        enemyModel = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(bossSkin, go.transform.position, go.transform.rotation));
        // Renderer materials returns a copy of the array, so the first slot is swapped in that
        // copy and the whole array is assigned back.
        UnityScript.Lang.Array mats = ((UnityEngine.SkinnedMeshRenderer)enemyModel.GetComponentInChildren(typeof(UnityEngine.SkinnedMeshRenderer))).materials;
        mats[0] = bossMaterial;
        ((UnityEngine.SkinnedMeshRenderer)enemyModel.GetComponentInChildren(typeof(UnityEngine.SkinnedMeshRenderer))).materials = ((UnityEngine.Material[])(mats.ToBuiltin(typeof(UnityEngine.Material))));
        cameras[1].animation.Play("bossIntro2");
        enemyModel.animation.Play("spiderSpew");
        enemyModel.animation["spiderSpew"].speed = 0.5f;
        cameras[1].animation["bossIntro2"].speed = 0.5f;
        Invoke("bossStartEnd", 2.5f);
    }
    /// <summary>
    /// The full version moves on to bossFight after 4 s. The lite version fades out and ends the
    /// demo through getFull instead.
    /// </summary>
    public virtual void bossStartEnd() {
        StartCoroutine(showMessage("Venom Spider"));
        submess.text = helpMess[3];
        submess.enabled = true;
        Invoke("hideSubmess", 1.75f);
        this.audio.PlayOneShot(sounds[16]);
        if (!liteVersion) Invoke("bossFight", 4); else {
            fading = -1;
            Invoke("getFull", 3);
        }
    }
    /// <summary>
    /// Shows the full-game prompt and sets demoEnd, which makes Update wait for a click. Without a
    /// click, exitGetFull loads the menu after 10 s.
    /// </summary>
    public virtual void getFull() {
        demoEnd = true;
        mess.text = "GET THE FULL GAME NOW!";
        mess.enabled = true;
        var fullGo = UnityEngine.GameObject.Find("fullVersion");
        var fullGui = (UnityEngine.GUITexture)(fullGo.GetComponent(typeof(UnityEngine.GUITexture)));
        fullGui.enabled = true;
        Invoke("exitGetFull", 10);
    }
    public virtual void exitGetFull() {
        UnityEngine.Application.LoadLevel("menu");
    }
    /// <summary>
    /// Ends either boss intro. It removes the display model, tells the bossPrefab proxy to
    /// showBoss, returns to the play camera and HUD, loops sounds[11] as music, and sets the kill
    /// counter to the single boss.
    /// </summary>
    public virtual void bossFight() {
        playerGo.SendMessage("enableController");
        UnityEngine.Object.Destroy(enemyModel);
        UnityEngine.GameObject proxy = UnityEngine.GameObject.Find("bossPrefab");
        proxy.SendMessage("showBoss");
        fading = 1;
        mess.enabled = false;
        switchCam(false);
        gameState = "playGame";
        playerGo.SendMessage("endCutscene");
        showHud();
        musicPlayer.audio.clip = sounds[11];
        musicPlayer.audio.Play();
        musicPlayer.audio.loop = true;
        enemies = 1;
        updateKillCounter();
    }
    /// <summary>
    /// Starts play for a regular wave. The music track advances and wraps to 0 after the last clip,
    /// and it plays only if the music button is on. waveTimeBonus is the enemy object count times 6
    /// times wave: wave 2 has 5 creepers and 3 bugs, so 8 × 12 = 96 seconds.
    /// </summary>
    public virtual void waveStart() {
        mess.enabled = false;
        gameState = "playGame";
        musicTrack++;
        if (musicTrack == music.Length) musicTrack = 0;
        musicPlayer.audio.clip = music[musicTrack];
        if (isMusic()) musicPlayer.audio.Play(); else musicPlayer.audio.Stop();
        musicPlayer.audio.loop = true;
        showEnemies(true);
        waveTimeBonus = enemyList.Count * (6 * wave);
        waveTime = 0;
        noWave = false;
    }
    /// <summary>
    /// Counts one kill for go. When enemies reaches 0 the wave ends: the music stops and player
    /// control is locked after 0.2 s. Wave 8 plays the ending, adds the score times 1.25 to dits
    /// and loads the menu. Any other wave frames go in quarter-speed slow motion, starts the orbit
    /// in Update, and hands over to slowMoEnd.
    /// </summary>
    public virtual System.Collections.IEnumerator updateKills(UnityEngine.GameObject go) {
        enemies--;
        updateKillCounter();
        if (enemies == 0) {
            this.audio.PlayOneShot(sounds[4]);
            musicPlayer.audio.Stop();
            gameState = "cutScene";
            noWave = true;
            playerSc.sights(false);
            yield return new UnityEngine.WaitForSeconds(0.2f);
            playerGo.SendMessage("disableController");
            if (wave == 8) {
                switchCam(true);
                cameras[1].animation.Play("gameOver");
                var credits = UnityEngine.PlayerPrefs.GetInt("dits");
                credits = (int)(credits + playerSc.score * 1.25f);
                UnityEngine.PlayerPrefs.SetInt("dits", credits);
                yield return new UnityEngine.WaitForSeconds(3.5f);
                this.audio.PlayOneShot(sounds[21]);
                StartCoroutine(showMessage("Game Complete"));
                yield return new UnityEngine.WaitForSeconds(4);
                fading = 1;
                yield return new UnityEngine.WaitForSeconds(3);
                UnityEngine.Application.LoadLevel("menu");
            } else {
                switchCam(true);
                UnityEngine.Time.timeScale = 0.25f;
                cameras[1].animation.Stop();
                // The camera starts at the enemy, faces the player and backs away from it; the
                // boss wave uses a wider offset.
                cameras[1].transform.position = go.transform.position;
                cameras[1].transform.LookAt(playerGo.transform);
                if (wave == 5 || wave == 8) cameras[1].transform.Translate(0, 2, 5); else cameras[1].transform.Translate(0, 0.75f, 1.5f);
                cutRotGo = go;
                // Moves go 0.75 up and 2 ahead along the player's facing and aims the camera
                // there. It then moves go back by the reverse offset in go's own orientation.
                var oldRot = go.transform.rotation;
                go.transform.rotation = playerGo.transform.rotation;
                go.transform.Translate(0, 0.75f, 2);
                go.transform.rotation = oldRot;
                cameras[1].transform.LookAt(go.transform);
                go.transform.Translate(0, -0.75f, -2);
                cutRotate = true;
                StartCoroutine(showMessage("Wave Complete"));
                yield return new UnityEngine.WaitForSeconds(1);
                this.audio.PlayOneShot(sounds[15]);
                StartCoroutine(slowMoEnd());
            }
        }
    }
    /// <summary>
    /// Clears the wave's enemies, restores normal time after the shot, shows the accuracy and time
    /// bonuses, and advances wave. The lite version jumps from wave 3 to wave 5, the spider boss.
    /// preWave follows after 4 s.
    /// </summary>
    public virtual System.Collections.IEnumerator slowMoEnd() {
        removeEnemyList();
        playerGo.SendMessage("enableController");
        // This wait runs at a timeScale of 0.25, so it lasts about 6 real seconds.
        yield return new UnityEngine.WaitForSeconds(1.5f);
        if (wave == 5) {
            UnityEngine.GameObject proxy = UnityEngine.GameObject.Find("bossPrefab");
            proxy.SendMessage("removeBoss");
        }
        showAccuracy();
        UnityEngine.Time.timeScale = 1.0f;
        switchCam(false);
        cutRotate = false;
        gameState = "waiting";
        if (liteVersion && wave == 3) wave = 5; else wave++;
        Invoke("preWave", 4);
    }
    /// <summary>
    /// Loads an ad when payed is 0. It then runs the new-enemy cutscene if this wave introduces one
    /// and is not wave 8; otherwise it goes straight to endCutScene. The enemy list is built now,
    /// before nextWave counts it seconds later.
    /// </summary>
    public virtual void preWave() {
        if (payed == 0) cameras[0].SendMessage("loadAd");
        if (wave != 8) if (wave == enemyAddList[enemyNamesCtr]) Invoke("newEnemy", 3); else endCutScene(); else endCutScene();
        setupEnemyList();
    }
    /// <summary>
    /// Shows the rounded accuracy, awards ten points per percent (a rounded 75 gives 750), and
    /// resets hits and misses for the next wave.
    /// </summary>
    public virtual void showAccuracy() {
        float acc = 0;
        if (playerSc.hits + playerSc.misses > 0) acc = playerSc.hits / (playerSc.hits + playerSc.misses) * 100;
        submess.text = "Acurracy " + UnityEngine.Mathf.RoundToInt(acc) + "%";
        submess.enabled = true;
        Invoke("showTime", 2);
        playerGo.SendMessage("setScore", UnityEngine.Mathf.RoundToInt(acc) * 10);
        this.audio.PlayOneShot(sounds[14]);
        playerSc.hits = 0;
        playerSc.misses = 0;
    }
    /// <summary>
    /// The bonus is the time allowance left at the end of the wave. With an allowance of 96 and a
    /// wave that took 60 s, 36 remains and 360 points are added. Zero or less shows No Time Bonus.
    /// </summary>
    public virtual void showTime() {
        int bonus = waveTimeBonus - UnityEngine.Mathf.RoundToInt(waveTime);
        if (bonus > 0) {
            submess.text = "Time Bonus +" + (bonus * 10);
            playerGo.SendMessage("setScore", bonus * 10);
        } else submess.text = "No Time Bonus";
        this.audio.PlayOneShot(sounds[14]);
        Invoke("hideSubmess", 2);
    }
    public virtual void hideSubmess() {
        submess.enabled = false;
    }
    /// <summary>
    /// Replaces enemyList with this wave's set: 5 creepers always, 3 bugs from wave 2, 1 boar on
    /// waves 4 to 6, and 2 spiders from wave 7. Boss waves 5 and 8 get none. The radar is then told
    /// to rebuild its dots.
    /// </summary>
    public virtual void setupEnemyList() {
        removeEnemyList();
        if (wave == 5 || wave == 8) return;
        spawnCreeper();
        if (wave > 1) spawnBug();
        if (wave > 3 && wave < 7) spawnBoar();
        if (wave > 6) spawnSpider();
        var radarGo = UnityEngine.GameObject.Find("radarCam");
        radarGo.SendMessage("unReady");
        radarGo.SendMessage("makeDots");
    }
    /// <summary>
    /// Destroys each enemy and, for the four known prefab names, the separate skinClone its script
    /// holds. It then starts a new empty list.
    /// </summary>
    public virtual void removeEnemyList() {
        foreach (UnityEngine.GameObject enemy in enemyList) {
            if (enemy.name == "creeperPrefab") {
                var creeper = (creeperScript)(enemy.GetComponent(typeof(creeperScript)));
                UnityEngine.Object.Destroy(creeper.skinClone);
            } else if (enemy.name == "bugPrefab") {
                var bug = (bugScript)(enemy.GetComponent(typeof(bugScript)));
                UnityEngine.Object.Destroy(bug.skinClone);
            } else if (enemy.name == "boarPrefab") {
                var boar = (boarScript)(enemy.GetComponent(typeof(boarScript)));
                UnityEngine.Object.Destroy(boar.skinClone);
            } else if (enemy.name == "spiderPrefab") {
                var spider = (spiderScript)(enemy.GetComponent(typeof(spiderScript)));
                UnityEngine.Object.Destroy(spider.skinClone);
            }
            UnityEngine.Object.Destroy(enemy);
        }
        enemyList = new System.Collections.ArrayList();
        UnityEngine.MonoBehaviour.print("Enemylist created");
    }
    /// <summary>
    /// Spawns creepers at start positions 1 to 5. Odd positions reverse dir, so neighbouring
    /// creepers move in opposite directions. Wave 6 creepers are evolving, and those of later waves
    /// are evolved.
    /// </summary>
    public virtual void spawnCreeper() {
        var pos = 0;
        creeperPos = 1;
        creeperPosMax = 0;
        for (pos = 1; pos < 6; pos++) {
            var creeper = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(enemyPrefabs[0], this.transform.position, this.transform.rotation));
            creeper.name = "creeperPrefab";
            var cscript = (creeperScript)(creeper.GetComponent(typeof(creeperScript)));
            cscript.startPos = pos;
            if (pos % 2 != 0) cscript.dir = cscript.dir * -1;
            if (wave == 6) cscript.evolving = true;
            if (wave > 6) cscript.evolved = true;
            creeperPosMax++;
            enemyList.Add(creeper);
        }
    }
    /// <summary>
    /// Bugs take start positions 1 to 3.
    /// </summary>
    public virtual void spawnBug() {
        var pos = 0;
        for (pos = 1; pos < 4; pos++) {
            var bug = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(enemyPrefabs[1], this.transform.position, this.transform.rotation));
            bug.name = "bugPrefab";
            var bugscript = (bugScript)(bug.GetComponent(typeof(bugScript)));
            bugscript.startPos = pos;
            enemyList.Add(bug);
        }
    }
    /// <summary>
    /// Spiders take start positions 1 and 2.
    /// </summary>
    public virtual void spawnSpider() {
        var pos = 0;
        for (pos = 1; pos < 3; pos++) {
            var spider = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(enemyPrefabs[3], this.transform.position, this.transform.rotation));
            spider.name = "spiderPrefab";
            var spiderscript = (spiderScript)(spider.GetComponent(typeof(spiderScript)));
            spiderscript.startPos = pos;
            enemyList.Add(spider);
        }
    }
    /// <summary>
    /// Spawns one boar and sets no start position for it.
    /// </summary>
    public virtual void spawnBoar() {
        var boar = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(enemyPrefabs[2], this.transform.position, this.transform.rotation));
        boar.name = "boarPrefab";
        enemyList.Add(boar);
    }
    public virtual void newEnemy() {
        StartCoroutine(showNewEnemy());
    }
    /// <summary>
    /// Writes enemies into the scene text named enemyCount.
    /// </summary>
    public virtual void updateKillCounter() {
        var counter = UnityEngine.GameObject.Find("enemyCount").guiText;
        counter.text = enemies.ToString();
    }
    /// <summary>
    /// Places the banner higher (y 0.66) during a cutscene of either spelling and at 0.55
    /// otherwise. It replays both slider animations from the start, then shows txt after 0.25 s for
    /// 1.5 s.
    /// </summary>
    public virtual System.Collections.IEnumerator showMessage(string txt) {
        if (gameState.ToLower() == "cutscene") {
            var tPos1 = mess.transform.position;
            tPos1.y = 0.66f;
            mess.transform.position = tPos1;
        } else {
            var tPos = mess.transform.position;
            tPos.y = 0.55f;
            mess.transform.position = tPos;
        }
        messSliders[0].animation.Rewind("slideLeft");
        messSliders[1].animation.Rewind("slideRight");
        messSliders[0].animation.Play("slideLeft");
        messSliders[1].animation.Play("slideRight");
        yield return new UnityEngine.WaitForSeconds(0.25f);
        mess.enabled = true;
        mess.text = txt;
        yield return new UnityEngine.WaitForSeconds(1.5f);
        mess.enabled = false;
    }
    /// <summary>
    /// New-enemy cutscene. It spawns the model for enemyNamesCtr at cutscenePos with a flattened,
    /// doubled shadow parented to it, so destroying the model removes both. It applies a per-name
    /// height offset and picks the matching help line in helpCtr. splash at 1 s names the enemy,
    /// and fadeCutScene at 4 s leads to endCutScene. On wave 1 the player's life is set to 100.
    /// </summary>
    public virtual System.Collections.IEnumerator showNewEnemy() {
        if (wave == 1) {
            var player = (playerScript)(playerGo.GetComponent(typeof(playerScript)));
            player.life = 100;
        }
        hideHud();
        fading = 1;
        gameState = "cutscene";
        playerSc.sights(false);
        switchCam(true);
        cameras[1].animation.Play("introPass");
        Invoke("splash", 1);
        Invoke("fadeCutScene", 4);
        enemyModel = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(enemyModels[enemyNamesCtr], enemyModelPos.position, enemyModelPos.rotation));
        shad = ((UnityEngine.GameObject)UnityEngine.Object.Instantiate(shadGo, enemyModelPos.position, enemyModelPos.rotation));
        shad.transform.Rotate(90, 0, 0);
        shad.transform.localScale = new UnityEngine.Vector3(2, 2, 1);
        shad.transform.Translate(0, 0.2f, 0);
        shad.transform.parent = enemyModel.transform;
        var enemyName = enemyNames[enemyNamesCtr];
        if (enemyName == "Creeper") enemyModel.transform.Translate(new UnityEngine.Vector3(0, -0.65f, 0)); else if (enemyName == "Bug") {
            helpCtr = 1;
            enemyModel.transform.Translate(new UnityEngine.Vector3(0, 0.5f, 0));
        } else if (enemyName == "Boar") {
            helpCtr = 2;
            enemyModel.transform.Translate(new UnityEngine.Vector3(0, -0.7f, 0));
            enemyModel.animation["boarIdle"].speed = 0.25f;
        } else if (enemyName == "Creeper Evolved") {
            helpCtr = 4;
            enemyModel.transform.Translate(new UnityEngine.Vector3(0, -0.65f, 0));
        } else if (enemyName == "Spider") {
            helpCtr = 5;
            enemyModel.transform.Translate(new UnityEngine.Vector3(0, -0.8f, 0));
            enemyModel.animation["spiderSpew"].speed = 0.5f;
        }
        yield return new UnityEngine.WaitForSeconds(0.25f);
        if (isMusic()) this.audio.PlayOneShot(sounds[1]);
    }
    public virtual void splash() {
        StartCoroutine(showMessage("New Enemy"));
        this.audio.PlayOneShot(sounds[0]);
        Invoke("sayEnemyName", 2.1f);
    }
    /// <summary>
    /// Plays the clip whose name equals the enemy name, then advances enemyNamesCtr, so the next
    /// comparison with enemyAddList checks the following enemy.
    /// </summary>
    public virtual void sayEnemyName() {
        var currSound = getSound(enemyNames[enemyNamesCtr]);
        StartCoroutine(showMessage(enemyNames[enemyNamesCtr]));
        this.audio.PlayOneShot(currSound);
        submess.text = helpMess[helpCtr];
        submess.enabled = true;
        Invoke("hideSubmess", 1.75f);
        enemyNamesCtr++;
    }
    public virtual void fadeCutScene() {
        fading = -1;
        Invoke("endCutScene", 3);
    }
    /// <summary>
    /// Linear search by clip name. It returns the first match, or null if none matches.
    /// </summary>
    public virtual UnityEngine.AudioClip getSound(string opt) {
        for (var index = 0; index < sounds.Length; ++index) {
            var snd = sounds[index];
            if (snd.name == opt) {
                return snd;
            }
        }
        return null;
    }
    /// <summary>
    /// Returns from any cutscene to the play camera and HUD, destroys the display model if one
    /// exists, and calls nextWave after 3 s.
    /// </summary>
    public virtual void endCutScene() {
        playerSc.sights(true);
        mess.enabled = false;
        switchCam(false);
        gameState = "waiting";
        playerGo.SendMessage("endCutscene");
        fading = 1;
        if (enemyModel != null) UnityEngine.Object.Destroy(enemyModel);
        Invoke("nextWave", 3);
        showHud();
    }
    /// <summary>
    /// Sums the respawns of each live enemy after asking its Monster to compute them. Spiders are
    /// fixed at 3 each, so two spiders count 6. Destroyed entries compare equal to null and are
    /// skipped, and unknown names add nothing.
    /// </summary>
    public virtual int getEnemyCount() {
        var count = 0;
        foreach (UnityEngine.GameObject enemy in enemyList) {
            if (enemy != null) {
                if (enemy.name == "creeperPrefab") {
                    ((creeperScript)(enemy.GetComponent(typeof(creeperScript)))).Monster.getRespawns();
                    count = count + ((creeperScript)(enemy.GetComponent(typeof(creeperScript)))).Monster.respawns;
                } else if (enemy.name == "bugPrefab") {
                    ((bugScript)(enemy.GetComponent(typeof(bugScript)))).Monster.getRespawns();
                    count = count + ((bugScript)(enemy.GetComponent(typeof(bugScript)))).Monster.respawns;
                } else if (enemy.name == "boarPrefab") {
                    ((boarScript)(enemy.GetComponent(typeof(boarScript)))).Monster.getRespawns();
                    count = count + ((boarScript)(enemy.GetComponent(typeof(boarScript)))).Monster.respawns;
                } else if (enemy.name == "spiderPrefab") {
                    ((spiderScript)(enemy.GetComponent(typeof(spiderScript)))).Monster.respawns = 3;
                    count = count + ((spiderScript)(enemy.GetComponent(typeof(spiderScript)))).Monster.respawns;
                }
            }
        }
        return count;
    }
    /// <summary>
    /// Disables every GUITexture and GUIText under hud-tagged objects, and the radar camera.
    /// </summary>
    public virtual void hideHud() {
        var hud = UnityEngine.GameObject.FindGameObjectsWithTag("hud");
        foreach (var go in hud) {
            var i = 0;
            var guiT = go.GetComponentsInChildren(typeof(UnityEngine.GUITexture));
            for (i = 0; i < guiT.Length; i++) ((UnityEngine.GUITexture)guiT[i]).enabled = false;
            var guiTxt = go.GetComponentsInChildren(typeof(UnityEngine.GUIText));
            for (i = 0; i < guiTxt.Length; i++) ((UnityEngine.GUIText)guiTxt[i]).enabled = false;
        }
        var radarGo = UnityEngine.GameObject.Find("radarCam");
        var radarCam = (UnityEngine.Camera)(radarGo.GetComponent(typeof(UnityEngine.Camera)));
        radarCam.enabled = false;
    }
    /// <summary>
    /// Re-enables the HUD and the radar. The boss texture named boss and the text named blife stay
    /// hidden except on waves 5 and 8.
    /// </summary>
    public virtual void showHud() {
        var hud = UnityEngine.GameObject.FindGameObjectsWithTag("hud");
        foreach (var go in hud) {
            UnityEngine.MonoBehaviour.print(go);
            var i = 0;
            var guiT = go.GetComponentsInChildren(typeof(UnityEngine.GUITexture));
            for (i = 0; i < guiT.Length; i++) ((UnityEngine.GUITexture)guiT[i]).enabled = enabled;
            var guiTxt = go.GetComponentsInChildren(typeof(UnityEngine.GUIText));
            for (i = 0; i < guiTxt.Length; i++) ((UnityEngine.GUIText)guiTxt[i]).enabled = true;
            for (i = 0; i < guiT.Length; i++) if (((UnityEngine.GUITexture)guiT[i]).name == "boss") ((UnityEngine.GUITexture)guiT[i]).enabled = false;
            for (i = 0; i < guiTxt.Length; i++) if (((UnityEngine.GUIText)guiTxt[i]).name == "blife") ((UnityEngine.GUIText)guiTxt[i]).enabled = false;
            if (wave == 5 || wave == 8) {
                for (i = 0; i < guiT.Length; i++) if (((UnityEngine.GUITexture)guiT[i]).name == "boss") ((UnityEngine.GUITexture)guiT[i]).enabled = true;
                for (i = 0; i < guiTxt.Length; i++) if (((UnityEngine.GUIText)guiTxt[i]).name == "blife") ((UnityEngine.GUIText)guiTxt[i]).enabled = true;
            }
        }
        var radarGo = UnityEngine.GameObject.Find("radarCam");
        var radarCam = (UnityEngine.Camera)(radarGo.GetComponent(typeof(UnityEngine.Camera)));
        radarCam.enabled = true;
    }
    /// <summary>
    /// Sends showSkin with opt to each live enemy.
    /// </summary>
    public virtual void showEnemies(bool opt) {
        foreach (UnityEngine.GameObject enemy in enemyList) {
            if (enemy != null) {
                enemy.SendMessage("showSkin", opt);
            }
        }
    }
    /// <summary>
    /// Destroys the touch controls Jump, Shoot and Pause after 0.1 s.
    /// </summary>
    public virtual void removeMobile() {
        var go = UnityEngine.GameObject.Find("Jump");
        UnityEngine.Object.Destroy(go, 0.1f);
        go = UnityEngine.GameObject.Find("Shoot");
        UnityEngine.Object.Destroy(go, 0.1f);
        go = UnityEngine.GameObject.Find("Pause");
        UnityEngine.Object.Destroy(go, 0.1f);
    }
    /// <summary>
    /// true activates the cutscene camera cameras[1] and false the play camera cameras[0]; after
    /// each call exactly one of the two is active.
    /// </summary>
    public virtual void switchCam(bool opt) {
        if (opt) {
            cameras[0].camera.active = false;
            cameras[1].camera.active = true;
        } else {
            cameras[0].camera.active = true;
            cameras[1].camera.active = false;
        }
    }
    /// <summary>
    /// Reads the musicPlaying flag of the musicButton object.
    /// </summary>
    public virtual bool isMusic() {
        var go = UnityEngine.GameObject.Find("musicButton");
        var musicButton = (musicMenuButton)(go.GetComponent(typeof(musicMenuButton)));
        return musicButton.musicPlaying;
    }
    /// <summary>
    /// Splits lst on commas and parses each piece with parseInt, keeping the order: 5,10,15 gives
    /// 5, 10 and 15.
    /// </summary>
    public virtual UnityScript.Lang.Array getVals(string lst) {
        string[] values = lst.Split(","[0]);
        UnityScript.Lang.Array ret = new UnityScript.Lang.Array();
        for (var index = 0; index < values.Length; ++index) {
            var value = values[index];
            ret.Push(UnityScript.Lang.UnityBuiltins.parseInt(value));
        }
        return ret;
    }
}
