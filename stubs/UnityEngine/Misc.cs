// Stand-in for the Unity engine's services the scripts call: Time, Screen, Input, GUI, Resources,
// PlayerPrefs (in memory), Application, Debug, audio, camera, renderer and materials as plain state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	public struct Touch
	{
		public Vector2 position, deltaPosition;
	}

	public static class Input
	{
		public static Vector3 acceleration;
		public static Touch[] touches { get { return Host.touches.ToArray(); } }
		public static bool GetKey(string name) { return Host.keys.Contains(name); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		public static int loadedLevel { get { return Host.sceneNames.IndexOf(loadedLevelName); } }
		public static void LoadLevel(string name) { Host.pendingLevel = name; }
		public static void LoadLevel(int index) { Host.pendingLevel = Host.sceneNames[index]; }
		public static void OpenURL(string url) { Host.openedURL = url; }
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> values = new Dictionary<string, object>();
		public static string GetString(string key, string defaultValue = "") { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string folder;

		// A prefab the host registered under the path, else a placeholder file under Resources/.
		public static Object Load(string path)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab)) return prefab;
			Object asset;
			if (loaded.TryGetValue(path, out asset)) return asset;
			string file = Path.Combine(Folder(), path);
			if (File.Exists(file + ".png")) asset = new Texture2D { name = Path.GetFileName(path) };
			else if (File.Exists(file + ".wav")) asset = new AudioClip { name = Path.GetFileName(path) };
			loaded[path] = asset;
			return asset;
		}

		/// <summary>
		/// Empty here; Unity's UnloadAsset frees the asset from memory.
		/// </summary>
		public static void UnloadAsset(Object asset) { }

		static string Folder()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); folder == null && d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources")))
					folder = Path.Combine(d.FullName, "Resources");
			return folder ?? "Resources";
		}
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class Font : Object { }
	public class AudioClip : Object { }

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureScale, mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material[] materials = new Material[0];
		/// <summary>
		/// Returns the stored first material itself; Unity's renderer.material gives this renderer
		/// its own copy.
		/// </summary>
		public Material material { get { return materials[0]; } }
	}

	public class Camera : Component
	{
		public float fieldOfView = 60, orthographicSize = 7.5f;
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission;
		public float emissionRate;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		/// <summary>
		/// playOnAwake is never acted on here, so a source with a clip stays silent until Play;
		/// Unity starts such a source when it wakes.
		/// </summary>
		public bool mute, loop, playOnAwake = true;
		public float volume = 1, pitch = 1;
		public void Play() { Played(clip); }
		public void PlayOneShot(AudioClip oneShot) { Played(oneShot); }
		/// <summary>
		/// Only the clip's name is recorded, and only if the source is unmuted at that moment;
		/// loop, volume and pitch are ignored. In Unity, a muted source plays silently and becomes
		/// audible when unmuted.
		/// </summary>
		void Played(AudioClip c) { if (!mute && c != null) Host.sounds.Add(c.name); }
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public Font font;
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			font = other.font;
			normal = new GUIStyleState { background = other.normal.background, textColor = other.normal.textColor };
			active = new GUIStyleState { background = other.active.background, textColor = other.active.textColor };
		}
	}

	public static class GUIUtility
	{
		/// <summary>
		/// Empty here, so later GUI is recorded unrotated; Unity rotates the GUI matrix about the
		/// pivot.
		/// </summary>
		public static void RotateAroundPivot(float angle, Vector2 pivot) { }
	}

	// What one frame's OnGUI calls drew, for the host to read.
	public class Drawn
	{
		public string kind, text, texture;
		public Rect rect;
		public bool enabled;
		public override string ToString()
		{
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0} {1} [{2:0},{3:0} {4:0}x{5:0}]{6}",
				kind, kind == "label" ? "\"" + text + "\"" : texture ?? "-", rect.x, rect.y, rect.width, rect.height, enabled || kind != "button" ? "" : " (disabled)");
		}
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static int depth;
		public static Color color = Color.white;

		static void Record(string kind, Rect rect, string text, Texture texture)
		{
			Host.drawing.Add(new Drawn { kind = kind, rect = rect, text = text, texture = texture == null ? null : texture.name, enabled = enabled });
		}

		public static void DrawTexture(Rect rect, Texture texture)
		{
			if (texture != null) Record("texture", rect, null, texture);
		}

		public static void Label(Rect rect, string text) { Record("label", rect, text, null); }
		public static void Label(Rect rect, string text, GUIStyle style) { Record("label", rect, text, null); }

		// A tap is taken by the first enabled button whose rect holds it.
		public static bool Button(Rect rect, string text, GUIStyle style)
		{
			Record("button", rect, text, style.normal.background);
			if (!enabled || Host.tap == null || !rect.Contains(Host.tap.Value)) return false;
			Host.tap = null;
			return true;
		}
	}
}
