// The stand-in's own host API, what Unity's editor and player do around the scripts: a registry of
// scenes and prefabs built in code, the frame loop, held keys and touches, GUI taps, and what was drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static List<string> sceneNames = new List<string>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static bool buildingPrefab;
		static List<Component> pendingAwake;
		static Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
		static int frame;

		internal static string pendingLevel;
		internal static List<Drawn> drawing = new List<Drawn>();
		internal static Vector2? tap;
		public static HashSet<string> keys = new HashSet<string>();
		public static List<Touch> touches = new List<Touch>();
		public static List<Drawn> drawn = new List<Drawn>();
		public static List<string> sounds = new List<string>();
		public static List<string> sent = new List<string>();
		public static string openedURL;

		public static GameObject Prefab(string path, Action<GameObject> build)
		{
			buildingPrefab = true;
			GameObject root = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			build(root);
			buildingPrefab = false;
			return prefabs[path] = root;
		}

		public static void Scene(string name, Action build)
		{
			if (!sceneNames.Contains(name)) sceneNames.Add(name);
			scenes[name] = build;
		}

		public static IEnumerable<GameObject> Objects { get { return objects.Where(g => !g.destroyed); } }

		// Clears the running game (scene, time, input, prefs, network); the registries stay.
		public static void Reset()
		{
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); drawing.Clear(); drawn.Clear();
			keys.Clear(); touches.Clear(); sounds.Clear(); sent.Clear(); PlayerPrefs.values.Clear(); Network.owners.Clear();
			pendingLevel = null; tap = null; openedURL = null; Application.loadedLevelName = "";
			Time.time = 0; Time.timeScale = 1; Input.acceleration = Vector3.zero; Physics.gravity = new Vector3(0, -9.81f, 0);
			Network.isServer = Network.isClient = false;
		}

		public static void Frame()
		{
			frame++;
			// Each frame advances game time by FrameTime (0.02 s) times timeScale, and FixedUpdate
			// runs once per frame with that same step, stopping at timeScale 0. Unity varies
			// deltaTime with real frame time and runs FixedUpdate zero or more times per frame on
			// its own fixed step.
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live;
			while ((live = Behaviours().Where(b => !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in live)
				{
					b.started = true;
					Call(b, "Start", null);
				}
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate");
				Physics.Step(Time.deltaTime);
			}
			Each("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (c.owner.gameObject.destroyed) coroutines.Remove(c);
				else if (c.resumeAt <= Time.time && c.frame != frame) Step(c);
			drawing = new List<Drawn>();
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
			{
				// each script's OnGUI starts with the GUI state reset
				GUI.enabled = true;
				GUI.color = Color.white;
				// OnGUI runs once per frame here, drawing and taking taps in that one call; Unity
				// calls OnGUI several times a frame, once per GUI event.
				if (b.enabled && !b.gameObject.destroyed) Call(b, "OnGUI", null);
			}
			drawn = drawing;
			tap = null;
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
		}

		// One GUI click at a point in GUI coordinates, taken in the next frame.
		public static void Tap(Vector2 point)
		{
			tap = point;
			Frame();
		}

		public static bool Tap(string button)
		{
			Drawn d = drawn.FirstOrDefault(b => b.kind == "button" && b.enabled && b.texture == button);
			if (d == null) return false;
			Tap(d.rect.center);
			return true;
		}

		public static void Connect(NetworkPlayer player) { SendAll("OnPlayerConnected", player); }
		public static void Disconnect(NetworkPlayer player) { SendAll("OnPlayerDisconnected", player); }
		public static void ConnectedToServer() { SendAll("OnConnectedToServer", null); }
		public static NetworkPlayer Player(int id) { return new NetworkPlayer { id = id }; }

		public static void DeliverRPC(string name, NetworkPlayer sender, params object[] args)
		{
			foreach (NetworkView view in Objects.Select(g => g.networkView).Where(v => v != null).ToList())
				view.Invoke(name, sender, args);
		}

		// What the other peer's Network.Instantiate makes here: a stand-in object owned by that player.
		public static GameObject RemoteInstantiate(NetworkPlayer owner, string name, Vector3 position)
		{
			GameObject g = new GameObject(name);
			g.transform.position = position;
			Network.owners[g] = owner;
			return g;
		}

		internal static void Sent(string to, string name, object[] args)
		{
			sent.Add(to + " " + name + "(" + string.Join(", ", args) + ")");
		}

		static void SendAll(string message, object arg)
		{
			foreach (MonoBehaviour b in Behaviours().ToList()) Call(b, message, arg);
		}

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return objects.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && !b.destroyed);
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour b in Behaviours().Where(b => b.started).ToList())
				if (b.enabled && !b.gameObject.destroyed) Call(b, message, null);
		}

		internal static void Awake(Component c)
		{
			if (pendingAwake != null) pendingAwake.Add(c);
			else Call(c, "Awake", null);
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
		}

		// Calls a script's method by name, public or private, with or without the argument.
		internal static object Call(Component c, string name, object arg)
		{
			MethodInfo[] found;
			if (!methods.TryGetValue((c.GetType(), name), out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[(c.GetType(), name)] = found = list.ToArray();
			}
			if (found.Length == 0 || c.destroyed) return null;
			MethodInfo method = found.FirstOrDefault(m => m.GetParameters().Length == (arg == null ? 0 : 1)) ?? found[0];
			object[] args = method.GetParameters().Length == 0 ? null : new object[] { arg };
			// An exception thrown by a script goes straight to the caller and ends the frame;
			// Unity logs an exception from a script callback and goes on with the other scripts.
			return method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			c.frame = frame;
			if (!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			// Any yielded value other than WaitForSeconds, a nested coroutine included, resumes
			// the routine next frame; Unity waits for a nested coroutine to finish.
			c.resumeAt = Time.time + (wait == null ? 0 : wait.seconds);
		}

		internal static GameObject Clone(GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<GameObject> originals = source.Hierarchy().ToList();
			foreach (GameObject g in originals)
			{
				GameObject copy = (GameObject)g.ShallowCopy();
				copy.components = new List<Component>();
				copy.isPrefab = false;
				map[g] = copy;
				foreach (Component c in g.components)
				{
					Component cc = (Component)c.ShallowCopy();
					cc.gameObject = copy;
					if (cc is Behaviour) ((Behaviour)cc).started = false;
					copy.components.Add(cc);
					map[c] = cc;
				}
				copy.transform = (Transform)map[g.transform];
			}
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Object); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.Name != "gameObject") f.SetValue(c, Remap(f.GetValue(c), map));
			GameObject root = (GameObject)map[source];
			root.transform.parentTransform = null;
			root.name += "(Clone)";
			List<GameObject> copies = originals.Select(g => (GameObject)map[g]).ToList();
			objects.AddRange(copies);
			foreach (Component c in copies.SelectMany(g => g.components).ToList())
				Awake(c);
			return root;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			if (value is Object && map.TryGetValue((Object)value, out mapped)) return mapped;
			if (value is GUIStyle) return new GUIStyle((GUIStyle)value);
			if (value is List<Transform>) return ((List<Transform>)value).Select(t => (Transform)map[t]).ToList();
			Array array = value as Array;
			if (array == null) return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		static void EndOfFrame()
		{
			List<Object> queue = destroyQueue;
			destroyQueue = new List<Object>();
			foreach (Object o in queue) Kill(o);
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject g in objects.ToList()) Kill(g);
			objects.Clear();
			coroutines.Clear();
			Application.loadedLevelName = level;
			pendingAwake = new List<Component>();
			scenes[level]();
			List<Component> awake = pendingAwake;
			pendingAwake = null;
			foreach (Component c in awake) Awake(c);
		}

		static void Kill(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g == null)
			{
				// Destroying a lone component only marks it; unlike Unity, its OnDisable and
				// OnDestroy are not called.
				o.destroyed = true;
				return;
			}
			foreach (GameObject each in g.Hierarchy().ToList())
			{
				foreach (Component c in each.components)
				{
					if (c is MonoBehaviour && ((MonoBehaviour)c).enabled) Call(c, "OnDisable", null);
					Call(c, "OnDestroy", null);
					c.destroyed = true;
				}
				each.destroyed = true;
				objects.Remove(each);
			}
			g.transform.parent = null;
		}
	}
}
