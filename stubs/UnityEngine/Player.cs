// Plain stand-in for the Unity engine: the player loop that the host drives, scenes, time, input,
// resources, sound, saved ints, the log and the immediate mode GUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	// What the host (the start) calls: it names the layers and the scenes, delivers input and runs frames.
	public static class PlayerLoop {
		public static readonly string[] layers = new string[32];
		// The lines that the last frame's GUI put on the screen.
		public static List<string> screen = new List<string>();
		internal static (string name, Action build)[] scenes;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static int pendingLevel = -1;

		// A new run: everything goes, and the first scene in build order is loaded.
		public static void Begin(params (string name, Action build)[] buildOrder) {
			foreach (GameObject o in objects.ToArray()) o.Destroy();
			scenes = buildOrder;
			Time.time = 0;
			PlayerPrefs.values.Clear();
			Load(0);
		}

		public static void Click(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
		}

		public static void Key(KeyCode key) { Input.key = key; }

		public static void Press(string text) { GUI.pressed = text; }

		// One frame: Start on new behaviours, Update, OnGUI, then the time and any level load. True when a level was loaded.
		public static bool Frame() {
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray())
				if (o.activeInHierarchy) foreach (Component component in o.components) if (component is MonoBehaviour behaviour) behaviours.Add(behaviour);
			foreach (MonoBehaviour behaviour in behaviours) {
				if (behaviour.started) continue;
				behaviour.started = true;
				Call(behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "Update");
			GUI.lines = new List<string>();
			foreach (MonoBehaviour behaviour in behaviours) Call(behaviour, "OnGUI");
			screen = GUI.lines;
			Input.mouseDown = false;
			Input.key = null;
			GUI.pressed = null;
			Time.time += Time.deltaTime;
			if (pendingLevel < 0) return false;
			Load(pendingLevel);
			return true;
		}

		static void Load(int index) {
			pendingLevel = -1;
			foreach (GameObject o in objects.ToArray()) if (!o.Root().kept) o.Destroy();
			Application.loadedLevel = index;
			Console.WriteLine("Loaded " + scenes[index].name);
			scenes[index].build();
		}

		// Calls a behaviour's method by name, as messages do; false when it has none.
		internal static bool Call(Component target, string methodName, object value = null) {
			MethodInfo method = target is MonoBehaviour ? target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (method is null) return false;
			method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static string loadedLevelName { get { return PlayerLoop.scenes[loadedLevel].name; } }

		public static int levelCount { get { return PlayerLoop.scenes.Length; } }

		// Takes effect at the end of the frame.
		public static void LoadLevel(int index) { PlayerLoop.pendingLevel = index; }

		public static void LoadLevel(string name) { LoadLevel(Array.FindIndex(PlayerLoop.scenes, scene => scene.name == name)); }
	}

	public static class Time {
		public static float time { get; internal set; }

		public static float deltaTime { get { return 1f / 60; } }
	}

	public enum KeyCode { Escape, UpArrow, DownArrow, LeftArrow, RightArrow, A, S, D, F }

	public static class Input {
		public static Vector3 mousePosition { get; internal set; }
		internal static bool mouseDown;
		internal static KeyCode? key;

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

		public static bool GetKeyDown(KeyCode code) { return key == code; }
	}

	public static class Screen {
		public static int width, height;
	}

	public static class Resources {
		// From the Resources folder beside the program: a .wav is a clip, a .prefab a game object to instantiate.
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".wav")) return new AudioClip { name = Path.GetFileName(path) };
			if (File.Exists(file + ".prefab")) return new GameObject(Path.GetFileName(path), false);
			return null;
		}
	}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		// Plays no sound: it tells which clip would play, and how loud.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f) {
			Console.WriteLine("Sound " + clip.name + " at volume " + volume.ToString(CultureInfo.InvariantCulture));
		}
	}

	public static class PlayerPrefs {
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int value) ? value : defaultValue; }

		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine("Log " + message); }
	}

	public class Texture : Object {}

	public class Texture2D : Texture {}

	public class GUISkin : Object {}

	public class GUILayoutOption {}

	// Each control puts a line on the frame's screen; a button is true in the frame that presses its text.
	public static class GUI {
		public static GUISkin skin;
		internal static List<string> lines = new List<string>();
		internal static string pressed;

		public static bool Button(Rect position, string text) {
			lines.Add("Button: " + text);
			return text == pressed;
		}

		public static void Label(Rect position, string text) { lines.Add("Label: " + text); }

		public static void Box(Rect position, string text) { lines.Add("Box: " + text); }

		public static void DrawTexture(Rect position, Texture image) { lines.Add("Texture: " + image.name); }
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) {}

		public static void EndArea() {}

		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }

		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }

		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
	}
}
