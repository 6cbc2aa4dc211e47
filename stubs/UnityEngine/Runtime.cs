// Stand-in for the Unity engine: time, application paths, PlayerPrefs, scenes, input, GUI and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float time;
		/// <summary>Set by the host; one frame's length in seconds.</summary>
		public static float deltaTime = 0.02f;
		public static int frameCount;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		/// <summary>The folder in UNITY_PERSISTENT_DATA_PATH, else "persistent" under the working folder.</summary>
		public static string persistentDataPath { get { return Folder("UNITY_PERSISTENT_DATA_PATH", "persistent"); } }
		/// <summary>The folder in UNITY_DATA_PATH, else "Assets" under the working folder.</summary>
		public static string dataPath { get { return Folder("UNITY_DATA_PATH", "Assets"); } }

		static string Folder(string variable, string fallback)
		{
			string path = Path.GetFullPath(Environment.GetEnvironmentVariable(variable) ?? fallback);
			Directory.CreateDirectory(path);
			return path;
		}

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	/// <summary>Ints and strings kept in PlayerPrefs.json under persistentDataPath.</summary>
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;

		static string File() { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }

		static Store Load()
		{
			string file = File();
			if (loadedFrom != file)
			{
				loadedFrom = file;
				store = System.IO.File.Exists(file) ? JsonSerializer.Deserialize<Store>(System.IO.File.ReadAllText(file)) : new Store();
			}
			return store;
		}

		static void Save() { System.IO.File.WriteAllText(File(), JsonSerializer.Serialize(Load())); }

		public static int GetInt(string key) { return Load().ints.TryGetValue(key, out int v) ? v : 0; }
		public static string GetString(string key) { return Load().strings.TryGetValue(key, out string v) ? v : ""; }
		public static void SetInt(string key, int value) { Load().strings.Remove(key); store.ints[key] = value; Save(); }
		public static void SetString(string key, string value) { Load().ints.Remove(key); store.strings[key] = value; Save(); }
		public static bool HasKey(string key) { return Load().ints.ContainsKey(key) || store.strings.ContainsKey(key); }
		public static void DeleteAll() { Load().ints.Clear(); store.strings.Clear(); Save(); }
	}

	public enum KeyCode { None, I, M, O, LeftShift, RightShift, CapsLock }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// The device: the host sets keys, buttons, the mouse, axes, touches and typed text between
	/// frames; a press or release is seen as Down or Up for one frame.
	/// </summary>
	public static class Input
	{
		static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition;
		public static string inputString = "";
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;

		static void Set(string name, bool pressed)
		{
			if (pressed && held.Add(name)) down.Add(name);
			if (!pressed && held.Remove(name)) up.Add(name);
		}

		public static void SetKey(KeyCode key, bool pressed) { Set("key " + key, pressed); }
		public static void SetMouseButton(int button, bool pressed) { Set("mouse " + button, pressed); }
		public static void SetButton(string buttonName, bool pressed) { Set("button " + buttonName, pressed); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		public static bool GetKey(KeyCode key) { return held.Contains("key " + key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains("key " + key); }
		public static bool GetMouseButton(int button) { return held.Contains("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return down.Contains("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return up.Contains("mouse " + button); }
		public static bool GetButton(string buttonName) { return held.Contains("button " + buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains("button " + buttonName); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		static bool Lifted(Touch t) { return t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled; }

		/// <summary>As simulateMouseWithTouches: the first touch drives mouse button 0 and mousePosition.</summary>
		internal static void BeginFrame()
		{
			if (touches.Length == 0) return;
			mousePosition = touches[0].position;
			Set("mouse 0", !Lifted(touches[0]));
		}

		/// <summary>A touch that ended or was cancelled is gone after its frame.</summary>
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
			inputString = "";
			touches = touches.Where(t => !Lifted(t)).ToArray();
		}
		internal static void Clear() { EndFrame(); held.Clear(); axes.Clear(); touches = new Touch[0]; mousePosition = Vector3.zero; }
	}

	public static class Screen
	{
		public static int width = 800;
		public static int height = 600;
		public static bool lockCursor;
	}

	public class GUISkin : Object { }

	/// <summary>
	/// Immediate GUI for OnGUI: rects are in pixels from the top left; a button is clicked when the
	/// mouse is released over it, the press having begun on it.
	/// </summary>
	public static class GUI
	{
		public static GUISkin skin;
		static Stack<Vector2> groups = new Stack<Vector2>();
		static int controlId, focused = -1;
		static Vector2 pressedAt;

		internal static void BeginFrame()
		{
			controlId = 0;
			groups.Clear();
			if (Input.GetMouseButtonDown(0)) pressedAt = Mouse();
		}

		static Vector2 Mouse() { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); }

		static bool Inside(Rect r, Vector2 point) { return r.Contains(point - (groups.Count > 0 ? groups.Peek() : Vector2.zero)); }

		static bool Clicked(Rect r) { return Input.GetMouseButtonDown(0) && Inside(r, Mouse()); }

		public static bool Button(Rect position, string text)
		{
			controlId++;
			return Input.GetMouseButtonUp(0) && Inside(position, Mouse()) && Inside(position, pressedAt);
		}
		public static void Box(Rect position, string text) { controlId++; }
		public static void Label(Rect position, string text) { controlId++; }

		/// <summary>A click gives the field focus; while focused it takes the typed text, backspace included.</summary>
		public static string TextField(Rect position, string text)
		{
			int id = ++controlId;
			if (Clicked(position))
				focused = id;
			else if (Input.GetMouseButtonDown(0) && focused == id)
				focused = -1;
			if (focused != id) return text;
			foreach (char c in Input.inputString)
			{
				if (c == '\b') text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
				else if (c != '\n' && c != '\r') text += c;
			}
			return text;
		}

		public static void BeginGroup(Rect position)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek() : Vector2.zero;
			groups.Push(offset + new Vector2(position.x, position.y));
		}
		public static void EndGroup() { groups.Pop(); }
	}

	/// <summary>A screen-space image placed by its transform (0..1 of the screen) plus pixelInset.</summary>
	public class GUITexture : Behaviour
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;

		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
			return enabled && gameObject.activeInHierarchy && r.Contains(screenPosition);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public enum LoadSceneMode { Single }

	public class AsyncOperation { }

	public static class SceneManager
	{
		static string active = "Main";
		/// <summary>Raised after a scene loads, so the host can build its objects.</summary>
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene() { return new Scene { name = active }; }

		/// <summary>Objects not kept by DontDestroyOnLoad go; the host builds the new scene.</summary>
		public static void LoadScene(string sceneName)
		{
			Unload();
			active = sceneName;
			sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			if (sceneName == active) Unload();
			return new AsyncOperation();
		}

		static void Unload()
		{
			foreach (GameObject go in Host.SceneObjects().Where(go => go.transform.parent == null && !go.keepOnLoad)) Host.DestroyNow(go);
		}
	}
}
