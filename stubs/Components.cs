// Stand-in of Unity's GUI, input, audio, animation, looks and settings, written for this project.
// Missing art is a blank placeholder: textures have a name and a size, sounds a name, and nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}
	public class AudioClip : Object { }
	public class Material : Object
	{
		public Color color = Color.white;
		/// <summary>
		/// Does nothing in this stub; Unity sets the named texture's offset on the material.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { }
	}

	public class GUIElement : Behaviour
	{
		/// <summary>
		/// A GUIText always gives an empty rect in this stub, so HitTest on it never succeeds;
		/// Unity gives the text's screen bounds.
		/// </summary>
		public virtual Rect GetScreenRect() { return new Rect(); }
		public bool HitTest(Vector3 screenPosition) { return GetScreenRect().Contains(screenPosition); }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position, s = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent) s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, 1);
			float w = Screen.width, h = Screen.height;
			return new Rect(p.x * w - s.x * w / 2 + pixelInset.x, p.y * h - s.y * h / 2 + pixelInset.y, s.x * w + pixelInset.width, s.y * h + pixelInset.height);
		}
	}

	public class GUIText : GUIElement
	{
		public string text = "";
		public Color color = Color.white;
		public Vector2 pixelOffset;
		public int fontSize;
	}

	public class GUIStyle { }

	public static class GUI
	{
		// The buttons drawn in the last OnGUI, for the host's screen.
		public static readonly List<KeyValuePair<Texture, Rect>> drawn = new List<KeyValuePair<Texture, Rect>>();
		// True when the mouse button is released inside the rect this frame; GUI rects count y from the top.
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			drawn.Add(new KeyValuePair<Texture, Rect>(image, position));
			Vector3 m = Input.mousePosition;
			// Any release inside the rect counts in this stub, even if the press began elsewhere;
			// Unity's button needs the press to begin on it.
			return Input.GetMouseButtonUp(0) && position.Contains(new Vector2(m.x, Screen.height - m.y));
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static bool button, lastButton;
		static Vector3 mouse, lastMouse;
		static KeyCode key;
		static Touch[] fingers = new Touch[0];

		// The host sets each frame's mouse, button, key and fingers before it steps the frame.
		public static void SetFrame(Vector2 mousePosition, bool buttonHeld, KeyCode keyDown, IDictionary<int, Vector2> touching)
		{
			lastButton = button;
			lastMouse = mouse;
			button = buttonHeld;
			mouse = mousePosition;
			key = keyDown;
			List<Touch> now = new List<Touch>();
			foreach (Touch t in fingers)
				if (t.phase != TouchPhase.Ended && !touching.ContainsKey(t.fingerId))
					now.Add(new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Ended });
			foreach (KeyValuePair<int, Vector2> f in touching)
			{
				int i = Array.FindIndex(fingers, t => t.fingerId == f.Key && t.phase != TouchPhase.Ended);
				Vector2 delta = i < 0 ? new Vector2(0, 0) : f.Value - fingers[i].position;
				TouchPhase phase = i < 0 ? TouchPhase.Began : delta == new Vector2(0, 0) ? TouchPhase.Stationary : TouchPhase.Moved;
				now.Add(new Touch { fingerId = f.Key, position = f.Value, deltaPosition = delta, phase = phase });
			}
			fingers = now.ToArray();
		}

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool GetMouseButton(int b) { return b == 0 && button; }
		public static bool GetMouseButtonDown(int b) { return b == 0 && button && !lastButton; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && !button && lastButton; }
		/// <summary>
		/// True only in the frame the host gave the key, and for one key at a time; Unity's GetKey
		/// stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode k) { return k != KeyCode.None && k == key; }
		public static float GetAxis(string axisName)
		{
			if (axisName == "Mouse X") return (mouse.x - lastMouse.x) * 0.1f;
			if (axisName == "Mouse Y") return (mouse.y - lastMouse.y) * 0.1f;
			// Any other axis name gives 0 in this stub; Unity reads the axes of its input settings
			// and raises an error for an undefined one.
			return 0;
		}
		public static Touch[] touches { get { return (Touch[])fingers.Clone(); } }
		public static int touchCount { get { return fingers.Length; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1, pitch = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true until Stop or Pause, even for a clip that does not loop; in Unity
		/// it turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		/// <summary>
		/// Both do nothing in this stub; Unity plays the clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
	}

	public enum QueueMode { CompleteOthers, PlayNow }
	public enum PlayMode { StopSameLayer, StopAll }

	public class AnimationState
	{
		public float speed = 1, time, length = 1;
		public bool loop;
		internal bool playing;
		// Left of a cross-fade that this state is fading out of: it stops when that runs out.
		internal float fade;
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
	}

	// States advance with scaled time and stop at their end unless they loop; a name that the scene
	// did not give is a one-second state. While a state plays, the model's bones are held in their pose
	// (the clips are blank), as an animation drives them.
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string first;
		List<KeyValuePair<Transform, Vector3>> pose;

		// The host's side: the clips that the scene gives this model.
		public void AddClip(string name, float length, bool loop)
		{
			states[name] = new AnimationState { length = length, loop = loop };
			if (first == null) first = name;
		}
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState();
				return s;
			}
		}
		public bool Play() { return first != null && Play(first); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			foreach (AnimationState o in states.Values) if (o != s) o.playing = false;
			if (!s.playing || s.time >= s.length) s.time = 0;
			s.playing = true;
			s.fade = 0;
			return true;
		}
		public void CrossFade(string name) { CrossFade(name, 0.3f); }
		// Starts name; the others that play go on for fadeLength, then stop.
		public void CrossFade(string name, float fadeLength)
		{
			AnimationState s = this[name];
			List<AnimationState> fading = new List<AnimationState>();
			if (fadeLength > 0) foreach (AnimationState o in states.Values) if (o.playing && o != s) fading.Add(o);
			Play(name);
			foreach (AnimationState o in fading)
			{
				o.fade = o.fade > 0 ? Math.Min(o.fade, fadeLength) : fadeLength;
				o.playing = true;
			}
		}
		/// <summary>
		/// Plays at once whatever the mode; Unity's CompleteOthers waits until the other clips
		/// finish.
		/// </summary>
		public void PlayQueued(string name, QueueMode mode) { this[name].time = 0; Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.playing = false; s.time = 0; } }
		public void Stop(string name) { this[name].playing = false; this[name].time = 0; }
		public void Rewind(string name) { this[name].time = 0; }
		public bool IsPlaying(string name) { return states.ContainsKey(name) && states[name].playing; }

		internal void Advance(float dt)
		{
			if (!enabled) return;
			if (pose == null) Cloned();
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				foreach (KeyValuePair<Transform, Vector3> bone in pose) bone.Key.localPosition = bone.Value;
				s.time += dt * s.speed;
				if (s.fade > 0 && (s.fade -= dt) <= 0) { s.playing = false; s.fade = 0; continue; }
				if (s.time < s.length) continue;
				if (s.loop) s.time %= s.length;
				else { s.time = s.length; s.playing = false; }
			}
		}
		internal override void Cloned()
		{
			Dictionary<string, AnimationState> copy = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> s in states)
				copy[s.Key] = new AnimationState { speed = s.Value.speed, time = s.Value.time, length = s.Value.length, loop = s.Value.loop, playing = s.Value.playing };
			states = copy;
			pose = new List<KeyValuePair<Transform, Vector3>>();
			foreach (Component t in GetComponentsInChildren(typeof(Transform)))
				if (t != transform) pose.Add(new KeyValuePair<Transform, Vector3>((Transform)t, ((Transform)t).localPosition));
		}
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Rect pixelRect;
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material() };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		internal override void Cloned() { materials = (Material[])materials.Clone(); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class ParticleSystem : Component { }

	public static class QualitySettings
	{
		public static int level;
		public static void SetQualityLevel(int index) { level = index; }
	}

	// Kept in memory; loaded from and saved to the file that the host names, one KEY=VALUE a line.
	public static class PlayerPrefs
	{
		static SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);
		static string file;

		public static void Load(string path)
		{
			file = path;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) values[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
		}
		public static void Save()
		{
			if (file == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}
		public static IEnumerable<KeyValuePair<string, string>> All() { return values; }

		static void Set(string key, string value) { values[key] = value; Save(); }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			string s;
			int v;
			return values.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0); }
		public static float GetFloat(string key, float defaultValue)
		{
			string s;
			float v;
			return values.TryGetValue(key, out s) && float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			string s;
			return values.TryGetValue(key, out s) ? s : defaultValue;
		}
	}

	public static class Application
	{
		public static void LoadLevel(string name) { Host.LoadLevel(name); }
		/// <summary>
		/// Prints a url line instead of opening the address in a browser, as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Host.output("url " + url); }
		public static void Quit() { Host.output("quit"); Host.quit = true; }
	}

	public static class Debug
	{
		public static void Log(object message) { MonoBehaviour.print(message); }
	}
}
