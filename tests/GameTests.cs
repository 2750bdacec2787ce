using UnityEngine;
using Xunit;

public class SceneTests : Play {
	[Fact]
	public void SceneOneOpensOnItsOverlaysThenShowsItsWorldAndPlacesThePlayer() {
		Do("send UI Root (2D) MainPlay", "wait 2.2");
		Assert.True(Shown("PanelTips/Intro1(Clone)"));
		Do("wait 5.5");
		Assert.True(Find("World/hospital") != null);
		Assert.Equal(new Vector3(0, 5.5f, 0).ToString(), Find("Player").transform.position.ToString());
		Assert.Equal("music1", Find("GameManager").audio.clip.name);
		Assert.True(Find("GameManager").audio.isPlaying);
		Assert.Null(Find("Player/Camera/GunHolder/gun1"));
	}

	[Fact]
	public void LaterScenesFadeInFromBlackWithTheGunInHand() {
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
		Do("send UI Root (2D) MainPlay", "wait 2.2", "wait 7.1");
		Assert.True(Shown("PanelTips/TipStart(Clone)"));
		Do("wait 2");
		Assert.False(Shown("PanelTips/TipStart(Clone)"));
		Assert.False(SceneManager.playermove);
		Do("wait 1.5");
		Assert.True(SceneManager.playermove);
		Do("wait 0.5");
		Assert.True(Find("Scenes/scene1/Door").GetComponent<dooropen>().roting);
		Do("wait 1");
		Assert.Equal(3, Find("Player").transform.position.z, 2);
		Assert.InRange(Find("Player").transform.rotation.eulerAngles.y, 10, 20.1f);
		Assert.True(Find("Player").animation.IsPlaying("leftright"));
		Assert.Equal(PlayerState.Stop, playerstate.mPlayerState);
		Do("wait 2.2");
		Assert.True(Shown("PanelTips/TipEnd(Clone)"));
		Assert.False(Find("Scenes/scene1/Medkit") != null);
		Assert.Equal(1, PlayerPrefs.GetInt("lock2"));
		Do("wait 1");
		Assert.True(Find("Player/Camera/GunHolder/gun1") != null);
	}
}

public class ZombieTests : Play {
	[Fact]
	public void DeathModeSendsTheChainOneByOneAndTheyWalkAndHurtThePlayer() {
		ToMission2();
		Assert.NotNull(Find("Zombie1(Clone)"));
		Assert.Null(Find("Zombie2(Clone)"));
		Vector3 start = Find("Zombie1(Clone)").transform.position;
		Do("wait 2.1");
		Assert.NotNull(Find("Zombie2(Clone)"));
		Assert.True(Vector3.Distance(start, Find("Zombie1(Clone)").transform.position) > 2);
		Do("wait 2");
		Assert.NotNull(Find("Zombie5(Clone)"));
		Do("wait 4");
		Assert.True(playerstate.health < 100);
	}
}
