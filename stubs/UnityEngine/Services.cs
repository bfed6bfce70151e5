// Stand-in for the Unity engine (not Unity's code): the static services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.scenes[Engine.loadedLevel].Key; } }
		public static void LoadLevel(int index) { Engine.pendingLoad = index; }
		public static void LoadLevel(string name) { Engine.pendingLoad = Engine.SceneIndex(name); }
		public static void LoadLevelAsync(int index) { LoadLevel(index); }
		/// <summary>
		/// Only logs the address in this stub, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Say("open url: " + url); }

		public static void Quit()
		{
			Engine.Say("quit");
			Engine.quit = true;
		}
	}

	/// <summary>30 frames a second of game time.</summary>
	public static class Time
	{
		public static float timeScale = 1, fixedDeltaTime = 0.02f, maximumDeltaTime = 1 / 3f;
		/// <summary>
		/// Game time always advances a fixed timeScale/30 per frame in this stub, unlike Unity,
		/// where deltaTime is the measured frame time.
		/// </summary>
		public static float deltaTime { get { return timeScale / 30; } }
	}

	public static class Screen
	{
		/// <summary>
		/// The screen is always 1280 by 720 in this stub, unlike Unity, which reports the real
		/// display size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input
	{
		public static Touch[] touches { get { return (Touch[])Engine.touches.Clone(); } }
		public static int touchCount { get { return Engine.touches.Length; } }
		public static Vector3 acceleration { get { return Engine.acceleration; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return Engine.keyUp == key; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Say(message.ToString()); }
	}

	/// <summary>Records what is drawn this frame; a button is pressed by a touch that begins inside it.</summary>
	public static class GUI
	{
		public static Color color = Color.white;

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Engine.Draw("button", text, position);
			foreach (Touch t in Engine.touches)
				if (t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
					return true;
			return false;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Engine.Draw("label", text, position); }
		public static void DrawTexture(Rect position, Texture image) { Engine.Draw("texture", image ? image.name : "none", position); }
	}

	/// <summary>Kept in one file: $PLAYERPREFS, else ~/.playerprefs.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values;

		static string Path
		{
			get { return Environment.GetEnvironmentVariable("PLAYERPREFS") ?? System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs"); }
		}

		internal static void Reload()
		{
			values = new Dictionary<string, object>();
			if (File.Exists(Path))
				foreach (string line in File.ReadAllLines(Path))
				{
					string[] f = line.Split('\t');
					if (f.Length == 3)
						values[f[0]] = f[1] == "i" ? int.Parse(f[2]) : f[2];
				}
		}

		static void Set(string key, object value)
		{
			values[key] = value;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> v in values)
				lines.Add(v.Key + (v.Value is int ? "\ti\t" : "\ts\t") + v.Value);
			File.WriteAllLines(Path, lines);
		}

		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetString(string key, string value) { Set(key, value); }
		public static void SetInt(string key, int value) { Set(key, value); }
	}

	/// <summary>Reads src/Resources, copied beside the build: NAME.png is a Texture2D, NAME.wav an AudioClip.</summary>
	public static class Resources
	{
		public static Object Load(string path, Type systemTypeInstance)
		{
			bool sound = systemTypeInstance == typeof(AudioClip);
			if (!File.Exists(System.IO.Path.Combine(AppContext.BaseDirectory, "Resources", path + (sound ? ".wav" : ".png"))))
				return null;
			// Image content is not read: any existing PNG yields a 1x1 texture, unlike Unity,
			// which loads the real image.
			Object asset = sound ? new AudioClip() : new Texture2D(1, 1);
			asset.name = path;
			return asset;
		}
	}

	/// <summary>World boxes only: no gravity, no forces.</summary>
	public static class Physics
	{
		internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

		public static void IgnoreCollision(Collider collider1, Collider collider2)
		{
			ignored.Add((collider1, collider2));
			ignored.Add((collider2, collider1));
		}

		/// <summary>The nearest box along the ray, leaving out boxes that hold its start.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			Vector3 d = direction.normalized;
			float best = distance;
			foreach (Collider c in Engine.Colliders())
			{
				c.Box(out Vector3 mid, out Vector3 half);
				float near = 0, far = distance;
				bool inside = true, miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = Axis(origin, i) - Axis(mid, i), dir = Axis(d, i), h = Axis(half, i);
					inside &= Math.Abs(o) <= h;
					if (Math.Abs(dir) < 1e-6f)
						miss = Math.Abs(o) > h;
					else
					{
						float t1 = (-h - o) / dir, t2 = (h - o) / dir;
						near = Math.Max(near, Math.Min(t1, t2));
						far = Math.Min(far, Math.Max(t1, t2));
						miss = near > far;
					}
				}
				if (!miss && !inside && near <= best)
				{
					best = near;
					// Only the collider is set, unlike Unity, which also fills point, normal and
					// distance.
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		static float Axis(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
	}
}
