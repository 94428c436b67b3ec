// Stand-in of the Unity player's loop, written for this project: scenes, the frame, messages, Invoke,
// coroutines, Instantiate and Destroy. Its public members are the host's side (example/ and tests).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 0.02f;
		public static Action<string> output = Console.WriteLine;
		public static Action<string> error = Console.Error.WriteLine;
		public static bool quit;

		internal class Timer { public MonoBehaviour owner; public string method; public double at; public float repeat; public bool cancelled; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; public double at; public long frame; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Timer> invokes = new List<Timer>();
		internal static List<(double, Object)> destroys = new List<(double, Object)>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		static int hold;
		static long frame;
		static double fixedTime;
		static GUITexture hovered, pressed;
		const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void AddScene(string name, Action build) { scenes[name] = build; }

		// Takes an object and its children out of the scene: a prefab, seen by nothing but Instantiate.
		public static void Prefab(GameObject go)
		{
			go.inScene = false;
			version++;
			foreach (Transform child in go.transform) Prefab(child.gameObject);
		}

		// Active objects in the scene, in scene order; kept until the scene changes, and not to be altered.
		internal static int version;
		static int liveVersion = -1;
		static List<GameObject> live;
		public static List<GameObject> Live()
		{
			if (liveVersion != version) { live = objects.FindAll(go => !go.destroyed && go.inScene && go.activeInHierarchy); liveVersion = version; }
			return live;
		}

		// The components of a kind on active objects in the scene, kept in the same way.
		static Dictionary<Type, object> parts = new Dictionary<Type, object>();
		static int partsVersion = -1;
		internal static List<T> All<T>() where T : Component
		{
			if (partsVersion != version) { parts.Clear(); partsVersion = version; }
			object found;
			if (!parts.TryGetValue(typeof(T), out found))
			{
				List<T> list = new List<T>();
				foreach (GameObject go in Live())
					foreach (Component c in go.components) if (c is T) list.Add((T)c);
				parts[typeof(T)] = found = list;
			}
			return (List<T>)found;
		}

		internal static void LoadLevel(string name) { pendingLevel = name; }

		public static void Load(string name)
		{
			// Objects of the old scene are only marked destroyed and dropped; neither OnDisable
			// nor OnDestroy is sent to them, though Unity sends both when a new level loads.
			foreach (GameObject go in objects) go.destroyed = true;
			objects.Clear();
			version++;
			invokes.Clear();
			routines.Clear();
			destroys.Clear();
			Physics.Clear();
			hovered = pressed = null;
			output("level " + name);
			hold++;
			try { scenes[name](); } finally { hold--; }
			foreach (GameObject go in objects.ToArray()) if (go.transform.parent == null) Wake(go);
		}

		// One frame of the player: 50 a second of unscaled time.
		public static void Step()
		{
			frame++;
			// Every frame lasts exactly frameTime of unscaled time, unlike Unity, which measures
			// the real length of each frame. With timeScale 1, FixedUpdate runs once per Step;
			// with 0.5 (dt 0.01), it runs once every second Step.
			float dt = frameTime * Time.timeScale;
			Time.now += dt;
			Time.delta = dt;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.started && b.enabled) { b.started = true; Call(b, "Start", null, false); }
			for (fixedTime += dt; fixedTime >= frameTime - 1e-6; fixedTime -= frameTime)
			{
				Time.delta = frameTime;
				foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Call(b, "FixedUpdate", null, false);
				Physics.Step(frameTime);
			}
			Time.delta = dt;
			MouseEvents();
			// Only Update runs at this point. This stub never calls LateUpdate, which Unity calls
			// on enabled behaviours after every Update.
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Call(b, "Update", null, false);
			foreach (Timer t in invokes.FindAll(t => t.at <= Time.now + 1e-6))
			{
				if (t.cancelled) continue;
				if (t.owner.destroyed) { Cancel(t.owner, null); continue; }
				if (t.repeat > 0) t.at += t.repeat; else Cancel(t.owner, t);
				Call(t.owner, t.method, null, false);
			}
			foreach (Routine r in routines.ToArray())
			{
				if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if (r.frame < frame && r.at <= Time.now + 1e-6) Advance(r);
			}
			foreach (Animation a in All<Animation>()) a.Advance(dt);
			GUI.drawn.Clear();
			foreach (MonoBehaviour b in Behaviours()) if (b.enabled && b.started) Call(b, "OnGUI", null, false);
			foreach ((double, Object) d in destroys.ToArray())
				if (d.Item1 <= Time.now + 1e-6) { destroys.Remove(d); Remove(d.Item2); }
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; Load(level); }
		}

		public static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours()) Call(b, "OnApplicationQuit", null, false);
			PlayerPrefs.Save();
		}

		// Takes away the owner's timers: one, those of a method, or all (null).
		internal static void Cancel(MonoBehaviour owner, object which)
		{
			invokes.RemoveAll(t => t.owner == owner && (which == null || which == t || which as string == t.method) && (t.cancelled = true));
		}

		static List<MonoBehaviour> Behaviours() { return All<MonoBehaviour>(); }

		/// <summary>
		/// Destroying only marks and unlinks objects and components. It never sends OnDisable or
		/// OnDestroy, which Unity calls on a destroyed MonoBehaviour.
		/// </summary>
		static void Remove(Object o)
		{
			if (o.destroyed) return;
			o.destroyed = true;
			GameObject go = o as GameObject;
			version++;
			if ((object)go == null) { ((Component)o).gameObject.components.Remove((Component)o); return; }
			objects.Remove(go);
			foreach (Transform child in go.transform) Remove(child.gameObject);
			foreach (Component c in go.components) c.destroyed = true;
		}

		// Awake for the behaviours of an active object in the scene and its children, once each.
		internal static void Wake(GameObject go)
		{
			if (hold > 0 || !go.inScene || go.destroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) { b.awoken = true; Call(b, "Awake", null, false); }
			}
			foreach (Transform child in go.transform) Wake(child.gameObject);
		}

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name) ?? a.GetType("UnityEngine." + name);
				if (t != null) return t;
			}
			throw new ArgumentException("no component type " + name);
		}

		internal static void Send(GameObject go, string method, object value, bool hasArg)
		{
			bool received = false;
			if (go.activeInHierarchy && !go.destroyed)
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && Call((MonoBehaviour)c, method, value, hasArg)) received = true;
			if (!received) error("SendMessage " + method + " has no receiver!");
		}

		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static MethodInfo Method(Type type, string name, bool hasArg)
		{
			string key = type.FullName + "." + name + hasArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(anyInstance | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && (found == null || m.GetParameters().Length == (hasArg ? 1 : 0))) found = m;
			return methods[key] = found;
		}

		// Calls a method by name as Unity does; an IEnumerator result is started as a coroutine.
		// An exception is logged with its stack and the loop goes on. Returns whether the method exists.
		internal static bool Call(MonoBehaviour b, string name, object value, bool hasArg)
		{
			MethodInfo m = Method(b.GetType(), name, hasArg);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				if (!hasArg) { error("Failed to call function " + name + " of class " + b.GetType().Name + "\nCalling function " + name + " with no parameters but the function requires 1."); return true; }
				Type p = ps[0].ParameterType;
				args[0] = value == null || p.IsInstanceOfType(value) || !(value is IConvertible) ? value : Convert.ChangeType(value, p);
			}
			try
			{
				object result = m.Invoke(b, args);
				if (result is IEnumerator) Start(b, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { error(e.InnerException.ToString()); }
			return true;
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Advance(r)) routines.Add(r);
			return new Coroutine();
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Advance(Routine r)
		{
			bool more;
			try { more = r.body.MoveNext(); }
			catch (Exception e) { error(e.ToString()); more = false; }
			if (!more) { routines.Remove(r); return false; }
			// Only WaitForSeconds delays the routine. Anything else yielded, a Coroutine included,
			// resumes on the next frame, whereas Unity waits for a yielded Coroutine to finish.
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.at = Time.now + (wait != null ? wait.seconds : 0);
			r.frame = frame;
			return true;
		}

		/// <summary>
		/// Only enter, exit, down and up are sent. OnMouseOver and OnMouseDrag, which Unity sends
		/// every frame while the pointer hovers or the button is held, are never sent here.
		/// </summary>
		static void MouseEvents()
		{
			GUITexture top = null;
			foreach (GUITexture g in All<GUITexture>())
				if (g.enabled && g.HitTest(Input.mousePosition) && (top == null || g.transform.position.z >= top.transform.position.z)) top = g;
			if (top != hovered)
			{
				if (hovered != null) Notify(hovered, "OnMouseExit");
				if (top != null) Notify(top, "OnMouseEnter");
				hovered = top;
			}
			if (Input.GetMouseButtonDown(0) && top != null) { pressed = top; Notify(top, "OnMouseDown"); }
			if (Input.GetMouseButtonUp(0) && pressed != null) { Notify(pressed, "OnMouseUp"); pressed = null; }
		}
		static void Notify(Component c, string method)
		{
			if (c == null) return;
			foreach (Component b in c.gameObject.components.ToArray()) if (b is MonoBehaviour) Call((MonoBehaviour)b, method, null, false);
		}

		// Unity's serialized defaults for a new script: arrays empty, strings "", serializable classes new.
		internal static void SetDefaults(Component c)
		{
			if (!(c is MonoBehaviour)) return;
			foreach (FieldInfo f in Serialized(c.GetType()))
			{
				if (f.GetValue(c) != null) continue;
				if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
				else if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (PlainSerializable(f.FieldType)) f.SetValue(c, Activator.CreateInstance(f.FieldType));
			}
		}

		static IEnumerable<FieldInfo> Serialized(Type type)
		{
			foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
				if (!f.IsNotSerialized && f.DeclaringType.Assembly != typeof(Object).Assembly && Serializable(f.FieldType)) yield return f;
		}
		static bool Serializable(Type t)
		{
			return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsArray && Serializable(t.GetElementType())) || PlainSerializable(t);
		}
		static bool PlainSerializable(Type t)
		{
			return t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t) && t.Namespace == null;
		}

		// Instantiate: copies the whole tree with new components; serialized fields are copied, references
		// inside the tree point at the copy, plain serializable classes are copied by value.
		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			hold++;
			GameObject copy;
			try
			{
				copy = CopyTree(source, null, map);
				foreach (KeyValuePair<object, object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			}
			finally { hold--; }
			copy.name = source.name + "(Clone)";
			Wake(copy);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
			Transform t = copy.transform;
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			if (parent != null) { t.parent = parent; t.localPosition = source.transform.localPosition; t.localRotation = source.transform.localRotation; }
			map[source] = copy;
			map[source.transform] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = copy;
				copy.components.Add(n);
				version++;
				map[c] = n;
			}
			foreach (Transform child in source.transform) CopyTree(child.gameObject, t, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Object).Assembly;
				if (t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(anyInstance | BindingFlags.DeclaredOnly))
					if (engine || (f.IsPublic && !f.IsNotSerialized && Serializable(f.FieldType))) f.SetValue(to, Remap(f.GetValue(from), map));
			}
			to.Cloned();
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			object mapped;
			if (value == null) return null;
			if (value is Object) return map.TryGetValue(value, out mapped) ? mapped : value;
			Array array = value as Array;
			if (array != null)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (!PlainSerializable(value.GetType())) return value;
			object plain = Activator.CreateInstance(value.GetType());
			foreach (FieldInfo f in Serialized(value.GetType())) f.SetValue(plain, Remap(f.GetValue(value), map));
			return plain;
		}
	}
}
