// Stand-in for UnityEngine's runtime services: Time, Screen, Application, level loading,
// WaitForSeconds, PlayerPrefs (in memory, or the file that PLAYERPREFS names), Debug, GUI, Input
// and the editor attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

	public static class Time {
		public static float time, deltaTime;
		public static float timeScale = 1;
		public static int frameCount;
	}

	public static class Screen {
		/// <summary>
		/// This is a fixed size in this stub; Unity reports the real window or screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout;
	}

	public static class Application {
		public static int targetFrameRate;
		public static int loadedLevel;
		public static void LoadLevel(int index) { World.pendingLevel = index; }
		public static AsyncOperation LoadLevelAsync(int index) {
			AsyncOperation op = new AsyncOperation { level = index };
			World.loading.Add(op);
			return op;
		}
		public static void Quit() { Host.Quitting = true; }
	}

	public class YieldInstruction { }

	public class AsyncOperation : YieldInstruction {
		internal int level;
		public float progress;
		public bool isDone;
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values {
			get {
				if (values != null) return values;
				values = new Dictionary<string, int>();
				string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
				if (!string.IsNullOrEmpty(file) && File.Exists(file)) {
					foreach (string line in File.ReadAllLines(file)) {
						int eq = line.LastIndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
				}
				return values;
			}
		}

		static void Save() {
			string file = Environment.GetEnvironmentVariable("PLAYERPREFS");
			if (string.IsNullOrEmpty(file)) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> kv in values) lines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(file, lines);
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) {
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class GUI {
		/// <summary>
		/// The position is ignored and nothing is drawn; only the text is recorded in Host.Labels.
		/// </summary>
		public static void Label(Rect position, string text) { Host.Labels.Add(text); }
	}

	public static class Input {
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static float GetAxis(string axisName) {
			float v;
			return axes.TryGetValue(axisName, out v) ? v : 0;
		}
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}

	public class ContextMenu : Attribute {
		public ContextMenu(string itemName) { }
	}
}
