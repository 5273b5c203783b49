// Stand-in for Unity's services: Time, Input, Screen, Camera, PlayerPrefs, Resources, Debug,
// Application and SceneManager. The host sets the input and the screen, and saves the prefs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public const float fixedStep = 1f / 60f;
		/// <summary>
		/// Each Engine.Frame sets deltaTime to fixedStep times timeScale, so every frame is the
		/// same length here, unlike Unity, which measures the real time between frames.
		/// </summary>
		public static float deltaTime = fixedStep;
		public static float timeScale = 1f;
		public static float time;
		public static int frameCount;
		internal static void Reset() { deltaTime = fixedStep; timeScale = 1f; time = 0; frameCount = 0; }
	}

	public enum KeyCode { A, D, LeftArrow, RightArrow }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		/// <summary>Set by the host.</summary>
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static List<Touch> touches = new List<Touch>();
		public static bool mouseUp;

		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Any button other than 0 always gives false here, unlike Unity, which reports each mouse
		/// button.
		/// </summary>
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		internal static void Clear() { keys.Clear(); touches.Clear(); mouseUp = false; }
	}

	public static class Screen
	{
		public static int width = 600;
		public static int height = 1000;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		/// <summary>The active camera tagged "MainCamera".</summary>
		public static Camera main
		{
			// The camera's enabled flag is not checked here, unlike Unity, which returns the first
			// enabled camera tagged MainCamera.
			get { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		/// <summary>For an orthographic camera looking down z.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float unitsPerPixel = 2f * orthographicSize / Screen.height;
			Vector3 c = transform.position;
			// The camera's rotation is ignored, and the returned z is p.z itself, unlike Unity,
			// which turns the point by the camera's rotation and takes z as a distance from the
			// camera.
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unitsPerPixel, c.y + (p.y - Screen.height / 2f) * unitsPerPixel, p.z);
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { return values.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		/// <summary>Lines of type, key and value, tab-separated: the device's storage.</summary>
		public static void Load(string path)
		{
			if (!File.Exists(path)) return;
			foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
				values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
					: p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
		}

		public static void Save(string path)
		{
			File.WriteAllLines(path, values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string")
				+ "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}

	public static class Resources
	{
		/// <summary>Each file under Resources/path beside the build, as one object of the type,
		/// its fields given as "field: value" lines; a texture is a blank placeholder.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(dir)) return new Object[0];
			var list = new List<Object>();
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f))
			{
				var o = (Object)Activator.CreateInstance(systemTypeInstance);
				o.name = Path.GetFileNameWithoutExtension(file);
				foreach (string line in File.ReadAllLines(file).Where(l => l.Contains(':')))
				{
					int i = line.IndexOf(':');
					FieldInfo f = systemTypeInstance.GetField(line.Substring(0, i).Trim());
					string v = line.Substring(i + 1).Trim();
					if (f == null) continue;
					f.SetValue(o, f.FieldType == typeof(Texture2D) ? new Texture2D(64, 64) { name = v }
						: f.FieldType.IsEnum ? Enum.Parse(f.FieldType, v)
						: Convert.ChangeType(v, f.FieldType, CultureInfo.InvariantCulture));
				}
				list.Add(o);
			}
			return list.ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Application
	{
		/// <summary>Set by Quit; the host's loop ends on it.</summary>
		public static bool quitRequested;
		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Opening URL: " + url); }
		public static void Quit() { quitRequested = true; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame, as in Unity.</summary>
		public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }
	}
}
