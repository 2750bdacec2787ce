/*
 * Plays the game scenes by typed lines and checks the outcome in the object tree, PlayerPrefs and
 * the static game fields. Each class starts from the menu with no saved progress; ShootingTests
 * and GameOverAndPauseTests add a constructor so that every fact in them begins at the same point
 * of play. Waits add up from one line to the next, so each assertion between waits checks the game
 * at a known number of seconds in.
 */
using UnityEngine;
using Xunit;

public class SceneTests : Play {
	[Fact]
	public void SceneOneOpensOnItsOverlaysThenShowsItsWorldAndPlacesThePlayer() {
		// The menu takes about 2.2 s to load level 1 (see MenuTests), so the intro overlay is
		// checked just after the load.
		Do("send UI Root (2D) MainPlay", "wait 2.2");
		Assert.True(Shown("PanelTips/Intro1(Clone)"));
		// At 2.2 + 5.5 = 7.7 s the world is built, the player is placed and scene-one music plays,
		// but no gun is held yet; the gun only appears when the find mission ends.
		Do("wait 5.5");
		Assert.True(Find("World/hospital/Poster") != null);
		// Both vectors are compared as strings, so any float error that disappears in
		// Vector3.ToString's rounding still passes.
		Assert.Equal(new Vector3(0, 5.5f, 0).ToString(), Find("Player").transform.position.ToString());
		Assert.Equal("music1", Find("GameManager").audio.clip.name);
		Assert.True(Find("GameManager").audio.isPlaying);
		Assert.Null(Find("Player/Camera/GunHolder/gun1"));
	}

	[Fact]
	public void LaterScenesFadeInFromBlackWithTheGunInHand() {
		// Story(3) enters as a returning player. The checks made at once show the black fade and a
		// ready gun from the first frame, and the fade is gone by 1.2 s.
		Story(3);
		Assert.True(Shown("PanelTips/Black(Clone)"));
		Assert.True(Find("Player/Camera/GunHolder/gun1") != null && Shown("firecross"));
		Do("wait 1.2");
		Assert.False(Shown("PanelTips/Black(Clone)"));
		Assert.True(Find("World/dating") != null);
		Assert.Equal("music2", Find("GameManager").audio.clip.name);
	}

	[Fact]
	public void TheFindMissionWalksTurnsOpensTheDoorShowsTipsAndShakes() {
		// 2.2 + 7.1 = 9.3 s in, the start tip is up. It is gone at 11.3 s while the player still
		// waits, and the walk has begun by 12.8 s.
		Do("send UI Root (2D) MainPlay", "wait 2.2", "wait 7.1");
		Assert.True(Shown("PanelTips/TipStart(Clone)"));
		Do("wait 2");
		Assert.False(Shown("PanelTips/TipStart(Clone)"));
		Assert.False(SceneManager.playermove);
		Do("wait 1.5");
		Assert.True(SceneManager.playermove);
		Assert.InRange(Find("Player").transform.position.z, 0.5f, 2.5f);
		Do("wait 0.5");
		Assert.True(Find("Scenes/scene1/Door").GetComponent<dooropen>().roting);
		Do("wait 1");
		// Assert.Equal with a precision of 2 rounds both values to two decimals, so the walk must
		// end at z = 3.
		Assert.Equal(3, Find("Player").transform.position.z, 2);
		Assert.InRange(Find("Player").transform.rotation.eulerAngles.y, 10, 20.1f);
		Assert.True(Find("Player").animation.IsPlaying("leftright"));
		Assert.Equal(PlayerState.Stop, playerstate.mPlayerState);
		Do("wait 2.2");
		Assert.True(Shown("PanelTips/TipEnd(Clone)"));
		Assert.False(Find("Scenes/scene1/Medkit") != null);
		// lock2 is the flag that later lets changegun reach gun2 (see
		// GunsSwitchAmongTheUnlockedOnesAndWrap).
		Assert.Equal(1, PlayerPrefs.GetInt("lock2"));
		Do("wait 1");
		Assert.True(Find("Player/Camera/GunHolder/gun1") != null);
	}
}

public class ZombieTests : Play {
	[Fact]
	public void DeathModeSendsTheChainOneByOneAndTheyWalkAndHurtThePlayer() {
		// ToMission2 ends as the first zombie of the chain is sent, so only Zombie1 exists yet.
		ToMission2();
		Assert.NotNull(Find("Zombie1(Clone)"));
		Assert.Null(Find("Zombie2(Clone)"));
		Vector3 start = Find("Zombie1(Clone)").transform.position;
		// After 2.1 s the next zombie has come and the first has walked more than 2 units. By 4.1
		// s Zombie5 is out; Zombie3 and Zombie4 belong to mission 3.
		Do("wait 2.1");
		Assert.NotNull(Find("Zombie2(Clone)"));
		Assert.True(Vector3.Distance(start, Find("Zombie1(Clone)").transform.position) > 2);
		Do("wait 2");
		Assert.NotNull(Find("Zombie5(Clone)"));
		Do("wait 4");
		// After 8.1 s with no shots, health has dropped below the 100 that Play sets.
		Assert.True(playerstate.health < 100);
	}
}

public class ShootingTests : Play {
	/// <summary>
	/// xUnit builds a new instance for each fact, so every fact here starts 0.6 s into mission 2
	/// with Zombie1 in view.
	/// </summary>
	public ShootingTests() {
		ToMission2();
		Do("wait 0.6");
	}

	[Fact]
	public void AHeadshotKillsAMissShowsAndAnEmptyClipReloads() {
		Do("aim Zombie1(Clone)/head", Fire);
		Assert.True(Find("Zombie1(Clone)").GetComponent<ZombieDamageReceiver>().isDead);
		Assert.False(SceneManager.zombieList.Contains(Find("Zombie1(Clone)")));
		Assert.Equal(1, playerstate.headshot);
		Assert.True(Shown("PanelTips/HeadShot(Clone)"));
		Assert.True(Find("Player/Camera/GunHolder/gun1/Flash").GetComponent<Light>().intensity > 0);
		// An aim at two numbers rather than an object path. The Miss popup and combos falling to 0
		// show that nothing was hit.
		Do("aim 600 300", Fire);
		Assert.True(Shown("PanelTips/Miss(Clone)"));
		Assert.Equal(0, playerstate.combos);
		// With the earlier hit and miss this makes six shots. The sixth empties the clip, and the
		// reload sprite takes the place of the cross until about 2.1 s later.
		Do(Fire, Fire, Fire, Fire);
		Assert.True(Shown("firecross/reloadrotate") && !Shown("firecross/smallcross"));
		Assert.True(Find("Player/Camera/GunHolder/gun1").GetComponent<gunfire>().isloading);
		Do("wait 2.1");
		Assert.True(Shown("firecross/smallcross") && !Shown("firecross/reloadrotate"));
		Do("wait 1");
		Assert.False(Shown("PanelTips/HeadShot(Clone)"));
	}

	[Fact]
	public void BodyHitsHurtPauseThenKillCountTheTypeAndShowComboAndAchievement() {
		// One body shot leaves 60 hit points and halts the zombie; by 0.9 s it walks again. Two
		// more body shots kill it, so the counters, the combo label "1" and Achievement1 all come
		// from this first kill.
		Do("aim Zombie1(Clone)/body", Fire);
		ZombieDamageReceiver zombie = Find("Zombie1(Clone)").GetComponent<ZombieDamageReceiver>();
		Assert.Equal(60, zombie.hitPoints);
		Assert.False(zombie.GetComponent<ZombieMovement>().isActive);
		Do("wait 0.9");
		Assert.True(zombie.GetComponent<ZombieMovement>().isActive);
		Do("aim Zombie1(Clone)/body", Fire, Fire);
		Assert.True(zombie.isDead);
		Assert.Equal(1, playerstate.killedNurse);
		Assert.Equal(1, playerstate.killedzombie);
		Assert.Equal("1", Find(Anchor + "PanelTips/Combo(Clone)/Labelcombo").GetComponent<UILabel>().text);
		Assert.True(Shown("AchievementPopups/Achievement1(Clone)"));
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement1"));
		Do("wait 1.6");
		// The blood pool appears 1.6 s after the kill, and the corpse is removed by 2.1 s.
		Assert.NotNull(Find("BloodPool(Clone)"));
		Do("wait 0.5");
		Assert.Null(Find("Zombie1(Clone)"));
	}

	[Fact]
	public void ALegShotDropsTheZombieToCrawlOnlyOnce() {
		Do("aim Zombie1(Clone)/leg", Fire);
		ZombieDamageReceiver zombie = Find("Zombie1(Clone)").GetComponent<ZombieDamageReceiver>();
		Assert.True(zombie.iscrawling);
		Assert.Equal(60, zombie.hitPoints);
		// A second leg shot 1.2 s later must not drop the zombie again: it stands active with
		// attackdis 4.
		Do("wait 1.2", "aim Zombie1(Clone)/leg", Fire, "wait 1.2");
		Assert.Equal(4, zombie.GetComponent<ZombieMovement>().attackdis);
		Assert.True(zombie.GetComponent<ZombieMovement>().isActive);
	}

	[Fact]
	public void HeadshotsWithinTwoSecondsMakeACombo() {
		// 1.4 s between the two headshots falls inside the two-second window, so comboheadshot
		// reaches 2. The 2.2 s gap before the third resets it to 1.
		Do("aim Zombie1(Clone)/head", Fire, "wait 1.4", "aim Zombie2(Clone)/head", Fire);
		Assert.Equal(2, playerstate.comboheadshot);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement2"));
		Do("wait 2.2", "aim Zombie5(Clone)/head", Fire);
		Assert.Equal(1, playerstate.comboheadshot);
		Assert.True(Find("Zombie5(Clone)").GetComponent<ZombieDamageReceiver>().isDead);
	}

	[Fact]
	public void AchievementsComeAtTheirThresholdOnce() {
		// Four nurse kills already, so the next kill reaches the Achievement5 threshold while
		// Achievement19 stays unearned.
		playerstate.killedNurse = 4;
		Do("aim Zombie1(Clone)/head", Fire);
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement5"));
		Assert.Equal(0, PlayerPrefs.GetInt("Achievement19"));
		Do("wait 2", "aim Zombie2(Clone)/head", Fire);
		// After a second kill the list still holds 1 and 5, once each and in the order earned.
		Assert.Equal(new object[] { 1, 5 }, SceneManager.finishAchiev.ToArray());
	}

	[Fact]
	public void GunsSwitchAmongTheUnlockedOnesAndWrap() {
		// lock2 was set when the find mission ended, so guns 1, 2 and 5 are unlocked. changegun
		// steps 1 → 2 → 5 and then wraps back to 1.
		PlayerPrefs.SetInt("lock5", 1);
		Do("send Player/Camera/GunHolder changegun");
		Assert.NotNull(Find("Player/Camera/GunHolder/gun2"));
		Assert.Null(Find("Player/Camera/GunHolder/gun1"));
		Do("send Player/Camera/GunHolder changegun");
		Assert.NotNull(Find("Player/Camera/GunHolder/gun5"));
		Do("send Player/Camera/GunHolder changegun");
		Assert.NotNull(Find("Player/Camera/GunHolder/gun1"));
		Assert.Null(Find("Player/Camera/GunHolder/gun5"));
	}

	[Fact]
	public void TheChainEndsWithItsLastZombie() {
		// With no shots for 7 s the chain stops after three zombies (1, 2 and 5), and ZombieNum
		// agrees.
		Do("wait 7");
		Assert.Equal(3, Host.Roots().FindAll(o => o.GetComponent<ZombieDamageReceiver>() != null).Count);
		Assert.Equal(3, SceneManager.ZombieNum);
	}

	[Fact]
	public void KnivesHurtWhenTheyHitAndAShotKnockesThemAway() {
		// With Zombie1 and Zombie2 shot, a knife is in the air after 4.3 s but has not yet hit.
		// 3.3 s later it lands, taking health from 100 to 80.
		Do("aim Zombie1(Clone)/head", Fire, "wait 2", "aim Zombie2(Clone)/head", Fire, "wait 4.3");
		Assert.NotNull(Find("Knife(Clone)"));
		Assert.Equal(100, playerstate.health);
		Do("wait 3.3");
		Assert.Equal(80, playerstate.health);
		Assert.True(Shown("PanelTips/Daoba(Clone)"));
		Do("wait 2.1", "aim Knife(Clone)", Fire);
		Assert.True(Find("Knife(Clone)").GetComponent<Rigidbody>().useGravity);
		Assert.NotNull(Find("KnifeHit(Clone)"));
	}
}

public class MissionEndTests : Play {
	[Fact]
	public void SceondModeSpawnsFrozenZombiesAndWakesThemAfterTheSquat() {
		ToMission2();
		// The three headshots clear mission 2. 0.3 s later popup 8 shows and the sitting zombie
		// and its head are frozen; they wake only after the player has squatted.
		Do("wait 0.6", "aim Zombie1(Clone)/head", Fire, "wait 2", "aim Zombie2(Clone)/head", Fire, "wait 2", "aim Zombie5(Clone)/head", Fire, "wait 0.3");
		Assert.True(Shown("PanelTips/8(Clone)"));
		Assert.False(Find(Sitter).GetComponent<ZombieMovement>().isActive);
		Assert.False(Find(Sitter + "/head").GetComponent<headshot>().isActive);
		Do("wait 0.9");
		Assert.Equal(PlayerState.Squat, playerstate.mPlayerState);
		Assert.False(Find(Sitter).GetComponent<ZombieMovement>().isActive);
		Do("wait 2");
		Assert.True(Find(Sitter).GetComponent<ZombieMovement>().isActive);
		Assert.True(Find(Lier + "/head").GetComponent<headshot>().isActive);
		Assert.Equal(2, SceneManager.ZombieNum);
	}

	[Fact]
	public void AGunWithPenetrationHitsEveryZombieInLine() {
		ToMission3();
		// The first gun's shot at the lying zombie's head kills only the sitter in front of it.
		// After a switch to gun2 (unlocked by lock2), one shot at the same spot kills the lying
		// zombie.
		Do("aim " + Lier + "/head", Fire);
		Assert.True(Find(Sitter).GetComponent<ZombieDamageReceiver>().isDead);
		Assert.False(Find(Lier).GetComponent<ZombieDamageReceiver>().isDead);
		Do("send Player/Camera/GunHolder changegun", "aim " + Lier + "/head", Fire);
		Assert.True(Find(Lier).GetComponent<ZombieDamageReceiver>().isDead);
	}

	[Fact]
	public void TheLastZombieEndsTheSceneWithItsEndingAndTheSuccessPanel() {
		ToMission3();
		Do("send Player/Camera/GunHolder changegun", "aim " + Lier + "/head", Fire, "wait 0.2");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentScene"));
		int reward = 0;
		// Example: achievements 1 and 5 give 100·2 + 100·6 = 800. Coins after the count-up must
		// lie between this sum and 500 more.
		foreach (int id in SceneManager.finishAchiev) reward += 100 * (id + 1);
		Do("wait 0.3");
		Assert.True(Shown("PanelTips/Ending1(Clone)"));
		Do("wait 3");
		Assert.True(Shown("PanelSuc") && !Shown("PanelSuc/ButtonOk"));
		Assert.Equal("Scene 1 cleared", Ui.missionMessage1.text);
		Assert.Equal("5", Ui.successKilled.text);
		Assert.True(Shown("PanelSuc/Achievements/AchievementIcon1(Clone)"));
		// The OK and Back buttons appear only once the 15 s count-up has ended, and the coins are
		// then saved.
		Do("wait 15");
		Assert.True(Shown("PanelSuc/ButtonOk") && Shown("PanelSuc/ButtonBack"));
		Assert.Equal(playerstate.jinqian, PlayerPrefs.GetInt("jinqian"));
		Assert.InRange(playerstate.jinqian, reward, reward + 500);
		Send("SucOK");
		Assert.True(Shown("PanelCG"));
		// CGOk swaps in scene2 within the same level and removes scene1.
		Do("send UI Root (2D) CGOk", "wait 0.1");
		Assert.Equal(2, SceneManager.self.currentScene);
		Assert.NotNull(Find("Scenes/scene2"));
		Assert.Null(Find("Scenes/scene1"));
	}

	[Fact]
	public void SucBackReturnsToTheMenu() {
		// Clearing scene 3 saves CurrentScene 4, and SucBack returns to the menu level.
		Story(3);
		ClearScene();
		Assert.True(Shown("PanelSuc/ButtonBack"));
		Do("send UI Root (2D) SucBack", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(4, PlayerPrefs.GetInt("CurrentScene"));
	}

	[Fact]
	public void SceneSeventeenUnlocksSurvivalAndReturnsToTheMenu() {
		// The end of scene 17 switches to music3. Going on through LVOk unlocks survival mode,
		// goes back to the menu and saves CurrentScene as 18.
		Story(17);
		ClearScene();
		Assert.Equal("Scene 17 cleared", Ui.missionMessage1.text);
		Assert.Equal("music3", Find("GameManager").audio.clip.name);
		Do("send UI Root (2D) SucOK", "send UI Root (2D) LVOk", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("game2ModeLock"));
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(18, PlayerPrefs.GetInt("CurrentScene"));
	}

	[Fact]
	public void SurvivalPlaysWithoutOverlaysOrTipsAndKeepsItsOwnProgress() {
		// A story scene of 5 is saved first to prove that survival reads and keeps its own key
		// only.
		PlayerPrefs.SetInt("CurrentScene", 5);
		Survival(1);
		Assert.Equal(1, SceneManager.self.currentScene);
		Assert.True(Shown("PanelTips/Black(Clone)"));
		Assert.Null(Find("World/hospital/Poster"));
		Do("wait 1.5");
		Assert.False(Shown("PanelTips/TipStart(Clone)"));
		Assert.True(SceneManager.playermove);
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentScene"));
	}
}

public class GameOverAndPauseTests : Play {
	public GameOverAndPauseTests() {
		// Each fact runs in story scene 3.
		Story(3);
	}

	[Fact]
	public void HealthAtZeroStopsPlayAndOpensTheGameOverPanelThenRestarts() {
		// After 14 s without shots, health is at 0 and the game-over panel is up.
		Do("wait 14");
		Assert.Equal(0, playerstate.health);
		Assert.Equal(GameState.GameOver, GameManager.State);
		Assert.True(Shown("PanelGameOver") && Shown("PanelGameOver/ButtonOk"));
		Assert.Equal("Scene 3 cleared", Ui.missionMessage2.text);
		Do("send UI Root (2D) GameOverOK");
		Assert.True(Shown("PanelCG") && !Shown("PanelGameOver"));
		// Held so the check after CGOk can show that a new SceneManager replaced it for the
		// restart.
		SceneManager before = SceneManager.self;
		Do("send UI Root (2D) CGOk", "wait 0.2");
		Assert.NotSame(before, SceneManager.self);
		Assert.Equal(3, SceneManager.self.currentScene);
		Assert.Equal(100, playerstate.health);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartAndMenuGoOn() {
		// By 2.5 s Zombie1 is walking. Its position is the same after 1 s of pause and has changed
		// after 1 s of resumed play.
		Do("wait 2.5", "send UI Root (2D) GamePause");
		Vector3 at = Find("Zombie1(Clone)").transform.position;
		Assert.True(Shown("PanelPause"));
		Do("wait 1");
		Assert.Equal(at.ToString(), Find("Zombie1(Clone)").transform.position.ToString());
		Do("send UI Root (2D) PauseResume", "wait 1");
		Assert.NotEqual(at.ToString(), Find("Zombie1(Clone)").transform.position.ToString());
		Assert.False(Shown("PanelPause"));
		// Restart clears the zombie and puts the time scale back to 1.
		Do("send UI Root (2D) GamePause", "send UI Root (2D) PauseRestart", "wait 0.1");
		Assert.Null(Find("Zombie1(Clone)"));
		Assert.Equal(1f, Time.timeScale);
		Do("send UI Root (2D) GamePause", "send UI Root (2D) PauseToMain", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void MuteStopsTheGameMusicAndTheListener() {
		Do("wait 0.2");
		Assert.True(Find("GameManager").audio.isPlaying);
		// Mute toggles: the first press stops the game music and turns off the player's listener,
		// and the second press starts the music again.
		Do("send UI Root (2D) Mute", "wait 0.2");
		Assert.False(Find("GameManager").audio.isPlaying);
		Assert.False(Find("Player").GetComponent<AudioListener>().enabled);
		Do("send UI Root (2D) Mute", "wait 0.2");
		Assert.True(Find("GameManager").audio.isPlaying);
	}
}
