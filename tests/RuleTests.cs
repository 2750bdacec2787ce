/*
 * Checks the game rules: pickups and their caps, which saved scene key each mode reads and writes,
 * and small menu and scene pieces. Pick creates a pickup from the first zombie's list, lets it
 * act, and returns the text of the newest matching popup, so tests can compare both the popup and
 * the playerstate counter it changed.
 */
using UnityEngine;
using Xunit;

public class PickupTests : Play {
	public PickupTests() {
		Story(3);
	}

	/// <summary>
	/// index 0, 1 and 2 are the bomb, coin and health pickups, matched to their popup names by
	/// position. The result is null when no such popup is active after 1.1 s.
	/// </summary>
	static string Pick(int index) {
		Object.Instantiate(SceneManager.self.zombies[0].GetComponent<ZombieDamageReceiver>().pickups[index]);
		Do("wait 1.1");
		string[] popups = { "AddBomb(Clone)", "AddMoney(Clone)", "AddHealth(Clone)" };
		Transform tips = Find(Anchor + "PanelTips").transform;
		// The scan runs from the last child so that the newest popup of that name wins over older
		// ones still shown.
		for (int i = tips.childCount - 1; i >= 0; i--) {
			GameObject popup = tips.GetChild(i).gameObject;
			if (popup.name == popups[index] && popup.activeSelf) return popup.GetComponent<UILabel>().text;
		}
		return null;
	}

	[Fact]
	public void BombCoinAndHealthPickupsAddWithTheirPopups() {
		playerstate.health = 50;
		Assert.Equal("bomb+1", Pick(0));
		Assert.Equal(1, playerstate.bombleft);
		Assert.Equal("$+100", Pick(1));
		Assert.Equal(100, playerstate.jinqian);
		Assert.Equal("health+10", Pick(2));
		Assert.Equal(60, playerstate.health);
		Assert.Null(Find("HealthPickup(Clone)"));
		Do("wait 1");
		Assert.False(Shown("PanelTips/AddHealth(Clone)"));
	}

	[Fact]
	public void PickupsStopAtTheirCaps() {
		// At the caps: 49 bombs gives no popup, though getbomb still counts 1. 99950 + 49 coins
		// fills to 99999, and the next pickup shows $+0. 95 + 5 health fills to 100. Coins already
		// above the cap are left unchanged.
		playerstate.bombleft = 49;
		playerstate.jinqian = 99950;
		playerstate.health = 95;
		Assert.Null(Pick(0));
		Assert.Equal(49, playerstate.bombleft);
		Assert.Equal(1, playerstate.getbomb);
		Assert.Equal("$+49", Pick(1));
		Assert.Equal(99999, playerstate.jinqian);
		Assert.Equal("$+0", Pick(1));
		Assert.Equal(99999, playerstate.jinqian);
		Assert.Equal("health+5", Pick(2));
		Assert.Equal(100, playerstate.health);
		playerstate.jinqian = 100050;
		Assert.Equal("$+0", Pick(1));
		Assert.Equal(100050, playerstate.jinqian);
	}
}

public class ProgressTests : Play {
	[Fact]
	public void TheFirstGameOfARunTakesTheSavedModesScene() {
		// Survival(3) ignores the story's saved 5. Clearing the scene advances only CurrentScene2,
		// from 3 to 4.
		PlayerPrefs.SetInt("CurrentScene", 5);
		Survival(3);
		Assert.Equal(3, SceneManager.self.currentScene);
		Assert.NotNull(Find("Scenes/scene3"));
		ClearScene();
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentScene2"));
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentScene"));
	}

	[Fact]
	public void LVOkFromTheMenuSavesUnderTheModesKey() {
		PlayerPrefs.SetInt("firstplay", 1);
		PlayerPrefs.SetInt("game2ModeLock", 1);
		PlayerPrefs.SetInt("CurrentScene", 7);
		// LVOk from the survival mode panels saves gameMode 2 and its scene under CurrentScene2,
		// leaving the story's 7 as it was.
		Do("send UI Root (2D) MainPlay", "wait 2.1", "send UI Root (2D) CMTKulou", "send UI Root (2D) NewServive", "send UI Root (2D) CGUpGrade", "send UI Root (2D) LVOk");
		Assert.Equal(7, PlayerPrefs.GetInt("CurrentScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentScene2"));
		Assert.Equal(2, PlayerPrefs.GetInt("gameMode"));
	}
}

public class SmallPartTests : Play {
	[Fact]
	public void MenuPartsScrollBlinkCountFramesAndLook() {
		// Two seconds on the menu: the clouds have scrolled, exactly one of the four eyes is open,
		// and the frame counter reads 60.00 for frames of 1/60 s.
		Do("wait 2");
		Assert.True(Find("Clouds").GetComponent<Renderer>().material.mainTextureOffset.x > 0.1f);
		int open = 0;
		for (int i = 1; i <= 4; i++) if (Shown("PanelMain/Eyes/Eye" + i)) open++;
		Assert.Equal(1, open);
		Assert.Equal(new[] { "60.00" }, Host.Labels.ToArray());
		// One step of mouse x turns the camera 15° in yaw. Five steps of mouse y give 300, which
		// is −60 in Unity's 0–360 range for euler angles.
		Do("mouse 1 0");
		Assert.Equal(15, Find("MenuCamera").transform.localEulerAngles.y, 1);
		Do("mouse 0 5");
		Assert.Equal(300, Find("MenuCamera").transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void TheIntroOverlaysCallTheirNextAndRemoveEachOther() {
		Assert.Contains("starts", Logged("send UI Root (2D) MainPlay", "wait 2.2"));
		Do("wait 3");
		Assert.NotNull(Find("IntroText(Clone)"));
		Assert.True(Shown("PanelTips/Intro2(Clone)"));
		Do("wait 2");
		Assert.Null(Find("IntroText(Clone)"));
		Do("wait 1.5");
		Assert.False(Shown("PanelTips/Intro1(Clone)") || Shown("PanelTips/Intro2(Clone)"));
	}

	[Fact]
	public void DoorsAndTheWindowPlayWhenTheirMissionOrZombieCalls() {
		// 1.5 s into mission 2 the window plays its animation. By 2.6 s the gate has moved to x 2
		// and the door has left x 1.
		ToMission2();
		Do("wait 1.5");
		Assert.True(Find("Scenes/scene1/Window").animation.IsPlaying("Take 001"));
		Do("wait 1.1");
		Assert.Equal(2, Find("Scenes/scene1/Gate").transform.position.x, 2);
		Assert.NotEqual(1, Find("Scenes/scene1/Door").transform.position.x, 2);
	}

	[Fact]
	public void TheDoorShakesWhenItsZombieBreaksOut() {
		// In scene 2, 6.5 s in, the cabinet shakes as Zombie2 comes out. Scene 1's poster is
		// absent.
		Story(2);
		Do("wait 6.5");
		Assert.True(Find("Scenes/scene2/Cabinet").animation.IsPlaying("Take 001"));
		Assert.Null(Find("World/hospital/Poster"));
		Assert.NotNull(Find("Zombie2(Clone)"));
	}

	[Fact]
	public void TheReloadSpriteSpins() {
		ToMission2();
		// Six shots empty the clip, and the reload sprite's z angle changes over the next 0.5 s.
		Do("aim 600 300", Fire, Fire, Fire, Fire, Fire, Fire);
		float before = Find(Anchor + "firecross/reloadrotate").transform.localEulerAngles.z;
		Do("wait 0.5");
		Assert.NotEqual(before, Find(Anchor + "firecross/reloadrotate").transform.localEulerAngles.z);
	}
}
