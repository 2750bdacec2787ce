/*
 * Plays the main menu by typed lines: the first-play crow flight into scene 1, the mode panels,
 * the gun and upgrade panels, achievements, mute and quit. MenuPanelTests has a constructor that
 * opens the mode panels as a returning player before each fact, so its facts begin there. Each
 * check reads saved PlayerPrefs keys, panels shown under the anchor, UIManager fields or the
 * loaded level.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play {
	[Fact]
	public void FirstPlayFliesTheCrowThenLoadsSceneOneOfTheStory() {
		// One second in, the crow has left its starting local position. At 2.02 s the loading
		// panel shows, and by 2.22 s level 1 is loaded with scene 1 saved.
		Do("send UI Root (2D) MainPlay", "wait 1");
		Assert.NotEqual(new Vector3(-33.74686f, -56.00937f, -74.518f).ToString(), Find(Anchor + "Crow1").transform.localPosition.ToString());
		Do("wait 1.02");
		Assert.True(Shown("PanelLoading"));
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentScene"));
		Assert.Equal(1, SceneManager.self.currentScene);
	}

	[Fact]
	public void ALaterPlayOpensTheModePanels() {
		// firstplay 1 marks a returning player, who gets the mode panels and stays on the menu
		// level.
		PlayerPrefs.SetInt("firstplay", 1);
		Do("send UI Root (2D) MainPlay", "wait 2.2");
		Assert.True(Shown("PanelCMB") && Shown("PanelCMT"));
		Assert.False(Shown("PanelMain"));
		Assert.Equal(0, Application.loadedLevel);
	}
}

public class MenuPanelTests : Play {
	public MenuPanelTests() {
		PlayerPrefs.SetInt("firstplay", 1);
		Do("send UI Root (2D) MainPlay", "wait 2.1");
	}

	[Fact]
	public void ModesOpenAndCloseAndSurvivalStaysLockedUntilUnlocked() {
		Send("CMTMan");
		Assert.True(Shown("PanelStory"));
		Send("StoryX");
		Assert.False(Shown("PanelStory"));
		Send("CMTKulou");
		Assert.False(Shown("PanelSurvive"));
		// Survival stays locked until game2ModeLock is set. Within 0.2 s of setting it the lock
		// sprite hides and CMTKulou opens survival, making currentMode 2.
		Assert.True(Shown("PanelCMT/SurviveLock"));
		PlayerPrefs.SetInt("game2ModeLock", 1);
		Do("wait 0.2");
		Assert.False(Shown("PanelCMT/SurviveLock"));
		Send("CMTKulou");
		Assert.True(Shown("PanelSurvive"));
		Assert.Equal(2, Ui.currentMode);
		Send("SurviveX");
		Send("CMBBack");
		Assert.False(Shown("PanelSurvive") || Shown("PanelCMB"));
		Assert.True(Shown("PanelMain"));
	}

	[Fact]
	public void NewAndContinuedGamesOpenTheGunPanelAtTheirScene() {
		// With no CurrentScene2 saved, continuing survival starts at scene 1.
		Send("ServiveContinue");
		Assert.Equal(1, Ui.currentScene);
		PlayerPrefs.SetInt("CurrentScene", 5);
		PlayerPrefs.SetInt("CurrentScene2", 3);
		Do("send UI Root (2D) CMTMan", "send UI Root (2D) StoryContinue");
		Assert.True(Shown("PanelCG") && Shown("PanelSVGun"));
		Assert.Equal(5, Ui.currentScene);
		Send("NewStory");
		Assert.Equal(1, Ui.currentScene);
		Send("ServiveContinue");
		Assert.Equal(3, Ui.currentScene);
		// 18 is the value saved after the last story scene (see
		// SceneSeventeenUnlocksSurvivalAndReturnsToTheMenu), and continuing from it starts again
		// at scene 1.
		PlayerPrefs.SetInt("CurrentScene", 18);
		Send("StoryContinue");
		Assert.Equal(1, Ui.currentScene);
		Do("send UI Root (2D) CGBack");
		Assert.True(Shown("PanelCMB") && !Shown("PanelCG"));
	}

	[Fact]
	public void GunPanelShowsStatsAndBuysWithCoinsOnly() {
		// With 6000 coins, gun4 is refused with "nomoney" and nothing is spent. gun3 costs 6000 −
		// 1000 = 5000, and its buy button then hides.
		playerstate.jinqian = 6000;
		Do("send UI Root (2D) NewStory", "send UI Root (2D) Gun3");
		Assert.True(Shown("PanelCG/Yellow3") && !Shown("PanelCG/Yellow1"));
		Assert.Equal(44, Ui.SpriteDam.width);
		Assert.Contains("nomoney", Logged("send UI Root (2D) BuyGun4"));
		Assert.Equal(0, PlayerPrefs.GetInt("lock4"));
		Assert.Equal(6000, playerstate.jinqian);
		Send("BuyGun3");
		Assert.Equal(1, PlayerPrefs.GetInt("lock3"));
		Assert.Equal(1000, PlayerPrefs.GetInt("jinqian"));
		Assert.False(Shown("PanelCG/BuyGun3"));
	}

	[Fact]
	public void CGOkSavesModeAndSceneAndLoadsTheGame() {
		// A story CGOk saves gameMode 1 and scene 1 but leaves the survival key at 4.
		PlayerPrefs.SetInt("CurrentScene2", 4);
		Do("send UI Root (2D) CMTMan", "send UI Root (2D) NewStory", "send UI Root (2D) CGOk");
		Assert.True(Shown("PanelLoading"));
		Do("wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("gameMode"));
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentScene2"));
	}

	[Fact]
	public void UpgradePanelSlidesPaysAndRefuses() {
		playerstate.jinqian = 1000;
		// Two nextCar presses slide the gun strip to x −1200 within 0.6 s. Upgrading the gun shown
		// there with 1000 coins fails, so its level stays at the default 1.
		Do("send UI Root (2D) NewStory", "send UI Root (2D) CGUpGrade", "send UI Root (2D) nextCar", "send UI Root (2D) nextCar", "wait 0.6");
		Assert.Equal(-1200, Ui.guns.transform.position.x, 1);
		Send("UpGrade");
		Assert.Equal(1, PlayerPrefs.GetInt("gun2level", 1));
		// Back on gun0, an upgrade costs 1000 − 900 = 100, and the next price shows as $200. Three
		// more upgrades reach level 5, where the upgrade button hides.
		Do("send UI Root (2D) prevCar", "send UI Root (2D) prevCar", "send UI Root (2D) UpGrade");
		Assert.Equal(2, PlayerPrefs.GetInt("gun0level"));
		Assert.Equal(900, playerstate.jinqian);
		Assert.Equal("$200", Ui.lvupMoney.text);
		playerstate.jinqian = 99999;
		Do("send UI Root (2D) UpGrade", "send UI Root (2D) UpGrade", "send UI Root (2D) UpGrade");
		Assert.Equal(5, PlayerPrefs.GetInt("gun0level"));
		Assert.False(Shown("PanelLV/ButtonUpgrade"));
		Send("LVBack");
		Assert.True(Shown("PanelCG") && !Shown("PanelLV"));
	}

	[Fact]
	public void LVOkLoadsTheGame() {
		Do("send UI Root (2D) NewStory", "send UI Root (2D) CGUpGrade", "send UI Root (2D) LVOk", "wait 0.2");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void AchievementsPanelTicksWhatWasEarned() {
		// Saved Achievement3 ticks ItemAch4, not ItemAch3: each item number is one above its prefs
		// index.
		PlayerPrefs.SetInt("Achievement3", 1);
		Do("send UI Root (2D) CMBBack", "send UI Root (2D) MainAch");
		Assert.True(Shown("PanelACH/Grid/ItemAch4/SpriteDui"));
		Assert.False(Shown("PanelACH/Grid/ItemAch3/SpriteDui"));
		Send("AchOk");
		Assert.True(Shown("PanelMain") && !Shown("PanelACH"));
		Do("send UI Root (2D) MainAch", "send UI Root (2D) AchBack");
		Assert.True(Shown("PanelMain"));
	}

	[Fact]
	public void MuteSwapsTheSpritesAndStopsTheMenuMusic() {
		Assert.True(Find("MenuMusic").audio.isPlaying);
		Send("Mute");
		Assert.True(Shown("SoundOff") && !Shown("SoundOn"));
		Do("wait 0.1");
		Assert.False(Find("MenuMusic").audio.isPlaying);
		Do("send UI Root (2D) Mute", "wait 0.1");
		Assert.True(Shown("SoundOn") && Find("MenuMusic").audio.isPlaying);
	}

	[Fact]
	public void QuitAsksThenQuitsAndTheAdCallsAreLogged() {
		// Captured at the start so the ad calls made by MoreGame, Rate and Quit can be checked at
		// the end.
		string log = Logged("send UI Root (2D) CMBBack", "send UI Root (2D) MoreGame", "send UI Root (2D) Rate", "send UI Root (2D) Quit");
		Assert.True(Shown("PanelExit"));
		Send("ExitNo");
		Assert.False(Shown("PanelExit") || Host.Quitting);
		// The quit button's own OnClick quits at once, with no confirm panel. Quitting is then
		// reset so that the ExitYes path can be checked separately.
		Do("send " + Anchor + "PanelMain/quitbutton OnClick");
		Assert.True(Host.Quitting);
		Host.Quitting = false;
		Assert.Contains("ad: closeBannerAd", Logged("send UI Root (2D) Quit", "send UI Root (2D) ExitYes"));
		Assert.True(Host.Quitting);
		Assert.Contains("ad: linkTo moregame", log);
		Assert.Contains("ad: linkTo gamescore", log);
		Assert.Contains("ad: showInterstitialAd gameexit", log);
	}
}
