/*
 * Drives the built levels from the console. Main registers the levels, loads level 0, runs one
 * frame, then passes each input line to Run until input ends or Host reports quitting. Run splits
 * the line into words and runs one command; most commands end by advancing one 1/60 s frame.
 * Objects are named by GameObject.Find paths, so only active objects can be reached.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Loads the menu, runs frames at 60 a second and takes the player's typed lines: send, broadcast,
/// aim, mouse, wait and show.
/// </summary>
public static class Program {
	const float Step = 1f / 60;

	public static void Main() {
		Levels.Register();
		Application.LoadLevel(0);
		Host.Frame(Step);
		string line;
		while (!Host.Quitting && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line) {
		string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		string rest = string.Join(" ", words, 1, words.Length - 1);
		float number;
		// A trailing number counts only when there are more than three words, so "send GameManager
		// GameOver 1" carries the value 1, while in a three-word line the last word is always the
		// message.
		bool numbered = words.Length > 3 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
		switch (words[0]) {
			case "send":
			case "broadcast":
				// OBJECT MESSAGE [NUMBER]: the object's name may hold spaces, the message may not.
				int last = words.Length - (numbered ? 2 : 1);
				GameObject target = GameObject.Find(string.Join(" ", words, 1, last - 1));
				object value = null;
				// A dot gives a boxed float, anything else an int; message handlers unbox the
				// value, so the type must match the one they expect.
				if (numbered) value = words[words.Length - 1].Contains(".") ? (object)float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture) : int.Parse(words[words.Length - 1]);
				if (target == null) Console.WriteLine("no active object " + string.Join(" ", words, 1, last - 1));
				else if (words[0] == "send") target.SendMessage(words[last], value);
				else target.BroadcastMessage(words[last], value, SendMessageOptions.RequireReceiver);
				Host.Frame(Step);
				break;
			case "aim":
				float x, y;
				if (words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
					// Two numbers set the crosshair offset from the screen centre directly, in
					// pixels.
					Levels.firecross.transform.localPosition = new Vector3(x, y, 0);
				} else {
					GameObject aimed = GameObject.Find(rest);
					if (aimed == null) { Console.WriteLine("no active object " + rest); break; }
					// The object's world position is projected and turned into an offset from the
					// screen centre, the same form that gunfire adds back to the centre when it
					// fires.
					Vector3 screen = Levels.gunCamera.WorldToScreenPoint(aimed.transform.position);
					Levels.firecross.transform.localPosition = new Vector3(screen.x - Screen.width / 2f, screen.y - Screen.height / 2f, 0);
				}
				Host.Frame(Step);
				break;
			case "mouse":
				// The mouse movement lasts exactly one frame and is then cleared, so it does not
				// repeat in later frames.
				Host.SetAxis("Mouse X", float.Parse(words[1], CultureInfo.InvariantCulture));
				Host.SetAxis("Mouse Y", float.Parse(words[2], CultureInfo.InvariantCulture));
				Host.Frame(Step);
				Host.SetAxis("Mouse X", 0);
				Host.SetAxis("Mouse Y", 0);
				break;
			case "wait":
				// Seconds are rounded to whole frames: 1.5 s at 1/60 s gives 90 frames. The loop
				// stops early if Host starts quitting.
				int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Step);
				for (int i = 0; i < frames && !Host.Quitting; i++) Host.Frame(Step);
				break;
			case "show":
				if (rest.Length == 0) {
					foreach (GameObject root in Host.Roots()) Show(root, "");
				} else {
					GameObject shown = GameObject.Find(rest);
					if (shown != null) Show(shown, "");
				}
				foreach (string label in Host.Labels) Console.WriteLine("GUI: " + label);
				break;
			default:
				Console.WriteLine("commands: send OBJECT MESSAGE [NUMBER], broadcast OBJECT MESSAGE, aim PATH | aim X Y, mouse DX DY, wait SECONDS, show [PATH]");
				break;
		}
	}

	/// <summary>
	/// Prints the tree depth-first with two spaces of indent per level: the name, any label text in
	/// quotes, any sprite width, and the world position. An inactive object is skipped together
	/// with all its children.
	/// </summary>
	static void Show(GameObject go, string indent) {
		if (!go.activeInHierarchy) return;
		UILabel label = go.GetComponent<UILabel>();
		UISprite sprite = go.GetComponent<UISprite>();
		Console.WriteLine(indent + go.name + (label != null ? " \"" + label.text + "\"" : "") + (sprite != null ? " width " + sprite.width : "") + " " + go.transform.position);
		for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, indent + "  ");
	}
}
