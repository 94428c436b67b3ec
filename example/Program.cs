// The Unity player's part for Frantic: registers the scenes "menu" and "start", loads "menu", runs the
// frames at 50 a second on a 1024x768 screen, turns typed commands into input and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

static class Program
{
	/// <summary>
	/// Input state carried from one command to the next: the mouse position and button stay as last
	/// set, so press, move and release can be spread over several commands.
	/// </summary>
	static Vector2 mouse;
	static bool button;
	/// <summary>
	/// A key lasts a single frame, because Frame clears it after handing it to Input.
	/// </summary>
	static KeyCode key;
	/// <summary>
	/// Fingers held down, by finger id. The touch command adds or moves one, lift removes it, and
	/// each frame reports all of them.
	/// </summary>
	static Dictionary<int, Vector2> fingers = new Dictionary<int, Vector2>();

	static int Main(string[] args)
	{
		// Mobile unless --desktop is given. Scenes.Game reads this to decide whether to build the
		// button adjusters, so it must be set before any scene loads.
		setupScript.playMode = Array.IndexOf(args, "--desktop") >= 0 ? "desktop" : "mobile";
		Scenes.lite = Array.IndexOf(args, "--lite") >= 0;
		int at = Array.IndexOf(args, "--prefs");
		// The argument after --prefs names the file that PlayerPrefs loads now and writes back on
		// every change.
		if (at >= 0) PlayerPrefs.Load(args[at + 1]);
		at = Array.IndexOf(args, "--seed");
		if (at >= 0) UnityEngine.Random.seed = int.Parse(args[at + 1]);
		Screen.SetResolution(1024, 768, true);
		Host.AddScene("menu", Scenes.Menu);
		Host.AddScene("start", Scenes.Game);
		Host.Load("menu");
		string line;
		// Runs until standard input ends or the game quits, whichever comes first; Host.Quit is
		// called in both cases.
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with # are skipped, so a script may
			// hold comments.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			// Only parse, index and argument errors are reported as a bad command, and reading
			// goes on; any other exception ends the program.
			try { Command(w); }
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) { Console.Error.WriteLine("bad command: " + line); }
		}
		Host.Quit();
		return 0;
	}

	/// <summary>
	/// Numbers are read with the invariant culture, so a script always uses a dot as the decimal
	/// point.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Command(string[] w)
	{
		switch (w[0])
		{
			// Seconds become whole frames: wait 0.5 with a frame time of 0.02 runs 25 frames, and
			// a wait shorter than half a frame runs none. It stops early if the game quits.
			case "wait": for (int n = (int)Math.Round(F(w[1]) / Host.frameTime); n > 0 && !Host.quit; n--) Frame(); break;
			// The button is down for one frame and up in the next, so the second frame sees the
			// release that GUI.Button and GetMouseButtonUp test for.
			case "click": mouse = new Vector2(F(w[1]), F(w[2])); button = true; Frame(); button = false; Frame(); break;
			case "press": mouse = new Vector2(F(w[1]), F(w[2])); button = true; Frame(); break;
			case "release": button = false; Frame(); break;
			case "move": mouse = new Vector2(F(w[1]), F(w[2])); Frame(); break;
			// The key is parsed by its KeyCode name, case and all; an unknown name throws
			// ArgumentException and is reported as a bad command.
			case "key": key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]); Frame(); break;
			case "touch": fingers[int.Parse(w[1])] = new Vector2(F(w[2]), F(w[3])); Frame(); break;
			case "lift": fingers.Remove(int.Parse(w[1])); Frame(); break;
			case "show": Show(); break;
			case "prefs": foreach (KeyValuePair<string, string> p in PlayerPrefs.All()) Console.WriteLine("pref " + p.Key + "=" + p.Value); break;
			case "look": Look(w.Length > 1 ? w[1] : ""); break;
			// An unknown command reaches Main as an ArgumentException and is reported there.
			default: throw new ArgumentException(w[0]);
		}
	}

	static void Frame()
	{
		Input.SetFrame(mouse, button, key, fingers);
		key = KeyCode.None;
		Host.Step();
	}

	/// <summary>
	/// Rounds to whole pixels, so 511.6 prints as 512.
	/// </summary>
	static string R(float v) { return Math.Round(v).ToString(CultureInfo.InvariantCulture); }

	static string F1(float v) { return v.ToString("F1", CultureInfo.InvariantCulture); }

	// One line per visible GUI element, playing sound and enabled camera in scene order, then the buttons drawn in the last frame.
	static void Show()
	{
		foreach (GameObject go in Host.Live())
		{
			GUITexture g = go.guiTexture;
			// An element counts as visible only when it is enabled and not fully transparent, so a
			// fader at alpha 0 is left out.
			if (g != null && g.enabled && g.color.a > 0)
			{
				Rect r = g.GetScreenRect();
				Console.WriteLine("gui " + go.name + " " + R(r.x) + " " + R(r.y) + " " + R(r.width) + " " + R(r.height) + " " + (g.texture == null ? "" : g.texture.name));
			}
			GUIText t = go.guiText;
			if (t != null && t.enabled && t.color.a > 0 && !string.IsNullOrEmpty(t.text)) Console.WriteLine("text " + go.name + ": " + t.text);
			AudioSource a = go.audio;
			if (a != null && a.enabled && a.isPlaying && a.clip != null) Console.WriteLine("sound " + go.name + " " + a.clip.name + " " + a.volume.ToString("0.##", CultureInfo.InvariantCulture));
			Camera c = go.camera;
			if (c == null || !c.enabled) continue;
			Vector3 p = go.transform.position;
			Console.WriteLine("camera " + go.name + " " + F1(p.x) + " " + F1(p.y) + " " + F1(p.z) + " " + F1(c.fieldOfView));
		}
		// GUI rects count y from the top and GUITextures from the bottom, so y is flipped to
		// match: a button at y 100 that is 80 high prints at y 768 - 100 - 80 = 588.
		foreach (KeyValuePair<Texture, Rect> b in GUI.drawn)
			Console.WriteLine("button " + b.Key.name + " " + R(b.Value.x) + " " + R(Screen.height - b.Value.y - b.Value.height) + " " + R(b.Value.width) + " " + R(b.Value.height));
	}

	/// <summary>
	/// An empty prefix lists every object with an enabled renderer; the prefix is matched by
	/// ordinal comparison, so case counts.
	/// </summary>
	static void Look(string prefix)
	{
		foreach (GameObject go in Host.Live())
		{
			Renderer r = go.renderer;
			if (r == null || !r.enabled || !go.name.StartsWith(prefix, StringComparison.Ordinal)) continue;
			Vector3 p = go.transform.position;
			Console.WriteLine("obj " + go.name + " " + F1(p.x) + " " + F1(p.y) + " " + F1(p.z));
		}
	}
}
