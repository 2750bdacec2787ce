using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh on the menu with no saved progress and plays it by the
/// example's own typed lines.
/// </summary>
public abstract class Play : System.IDisposable {
	static readonly System.IO.TextWriter console = System.Console.Out;
	readonly System.IO.StringWriter output = new System.IO.StringWriter();
	protected const string Anchor = "UI Root (2D)/Camera/Anchor/";
	protected const string Fire = "broadcast Player/Camera/GunHolder fire";

	protected Play() {
		System.Console.SetOut(output);
		Levels.Register();
		// A load that the last test left under way ends first; its level's last frame runs too.
		Do("wait 0.1");
		PlayerPrefs.DeleteAll();
		Application.LoadLevel(0);
		Host.Frame(1f / 60);
		foreach (FieldInfo f in typeof(playerstate).GetFields(BindingFlags.Public | BindingFlags.Static)) {
			if (f.FieldType == typeof(int)) f.SetValue(null, 0);
		}
		playerstate.health = 100;
		GameManager.isMute = false;
		SceneManager.gamemode = 0;
		SceneManager.playermove = false;
		Host.Quitting = false;
		Time.timeScale = 1;
	}

	protected static void Do(params string[] lines) {
		foreach (string line in lines) Program.Run(line);
	}

	// What the lines print, Debug.Log among it.
	protected string Logged(params string[] lines) {
		int from = output.GetStringBuilder().Length;
		Do(lines);
		return output.ToString().Substring(from);
	}

	// A script's exception is only logged, as in Unity; a test fails on it.
	public void Dispose() {
		System.Console.SetOut(console);
		Assert.DoesNotContain("Exception", output.ToString());
	}

	protected static void Send(string message) { Do("send UI Root (2D) " + message); }

	protected static GameObject Find(string path) { return GameObject.Find(path); }

	protected static bool Shown(string name) { return GameObject.Find(Anchor + name) != null; }

	protected static UIManager Ui { get { return Find("UI Root (2D)").GetComponent<UIManager>(); } }

	// From the menu as a returning player: story or survival at a saved scene, into the game.
	protected static void Story(int scene) {
		PlayerPrefs.SetInt("firstplay", 1);
		PlayerPrefs.SetInt("CurrentScene", scene);
		Do("send UI Root (2D) MainPlay", "wait 2.1", "send UI Root (2D) CMTMan", "send UI Root (2D) StoryContinue", "send UI Root (2D) CGOk", "wait 0.2");
	}

	protected static void Survival(int scene) {
		PlayerPrefs.SetInt("firstplay", 1);
		PlayerPrefs.SetInt("game2ModeLock", 1);
		PlayerPrefs.SetInt("CurrentScene2", scene);
		Do("send UI Root (2D) MainPlay", "wait 2.1", "send UI Root (2D) CMTKulou", "send UI Root (2D) ServiveContinue", "send UI Root (2D) CGOk", "wait 0.2");
	}

	// Scene 1 of a first play, up to where mission 2 sends its first zombie.
	protected static void ToMission2() {
		Do("send UI Root (2D) MainPlay", "wait 2.2", "wait 17.5");
	}

	// The two zombies of a later scene, shot as they come; then the success panel's count-up.
	protected static void ClearScene() {
		Do("wait 2.5", "aim Zombie1(Clone)/head", Fire, "wait 1.7", "aim Zombie2(Clone)/head", Fire, "wait 7");
	}

	// On to mission 3 of scene 1 by headshots, where its two zombies have just woken in a line.
	protected const string Sitter = "Scenes/scene1/mission3/zombies/zombie1/Zombie3(Clone)", Lier = "Scenes/scene1/mission3/zombies/zombie2/Zombie4(Clone)";
	protected static void ToMission3() {
		ToMission2();
		Do("wait 0.6", "aim Zombie1(Clone)/head", Fire, "wait 2", "aim Zombie2(Clone)/head", Fire, "wait 2", "aim Zombie5(Clone)/head", Fire, "wait 3.2");
	}
}
