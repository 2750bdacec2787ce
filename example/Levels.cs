/*
 * Builds both levels out of plain GameObjects at run time. Register hands Menu and Game to Host as
 * the builders for levels 0 and 1. Each builder first makes a new hidden "Prefabs" holder, then
 * calls Interface, which builds the shared UI tree and wires its objects into the UIManager
 * fields. Game then adds the game manager, the player with its camera and six guns, pickups, a
 * knife, six zombie templates and seventeen scenes of missions and spawn points. The small helpers
 * each make one object or component and return it so calls can be chained; Popup and Overlay
 * parent under prefabs, so it must be set before they run.
 */
using UnityEngine;

/// <summary>
/// The two levels as Unity's scene files would hold them: level 0 the menu, level 1 the game.
/// Placeholders stand in for art: clips with a length, empty sounds, blank sprites.
/// </summary>
public static class Levels {
	// The crosshair and the gun camera, for the host's "aim".
	public static GameObject firecross;
	/// <summary>
	/// Like firecross, this is set only by Game, so it stays unset while only the menu level has
	/// been built.
	/// </summary>
	public static Camera gunCamera;
	/// <summary>
	/// Reassigned by each level builder, so the helpers always parent to the current level's
	/// holder; since the holder is inactive, every template under it is inactive in the hierarchy,
	/// and GameObject.Find and Program's show skip it.
	/// </summary>
	static GameObject prefabs;

	/// <summary>
	/// Program.Main calls this before Application.LoadLevel(0), so both builders are known to Host
	/// before the first level is requested.
	/// </summary>
	public static void Register() {
		Host.AddLevel(0, Menu);
		Host.AddLevel(1, Game);
	}

	/// <summary>
	/// The coordinates are set after parenting, so they are an offset from the parent, or a world
	/// position when parent is null; Make("head", z, 0, 1.7f) puts the head 1.7 above the zombie's
	/// origin.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x = 0, float y = 0, float z = 0) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Returns the same object so it can wrap a Make call; deactivating it also hides all children
	/// added later.
	/// </summary>
	static GameObject Hidden(GameObject go) {
		go.SetActive(false);
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "") {
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite(string name, GameObject parent) {
		return Make(name, parent).AddComponent<UISprite>();
	}

	/// <summary>
	/// The clip carries only a name and no sound data.
	/// </summary>
	static AudioClip Sound(string name) {
		AudioClip clip = new AudioClip();
		clip.name = name;
		return clip;
	}

	/// <summary>
	/// Reuses an Animation that is already there, so repeated calls add to one component; every
	/// name in a call gets a clip of the same length, and the name serves as both the clip name and
	/// the state name.
	/// </summary>
	static Animation Clips(GameObject go, float length, params string[] names) {
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string clip in names) animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
		return animation;
	}

	/// <summary>
	/// callWhenFinished names the message the object receives when the tween ends, and duration is
	/// in seconds.
	/// </summary>
	static T Tween<T>(GameObject go, float duration, string call) where T : UITweener {
		T tween = go.AddComponent<T>();
		tween.duration = duration;
		tween.callWhenFinished = call;
		return tween;
	}

	// A popup label that rises and then hides itself.
	static GameObject Popup(string name) {
		// Its TweenPosition keeps the default from and moves to (0, 100, 0) over 1 second, then
		// sends "hideself"; the label text starts empty and callers fill it in.
		GameObject go = Make(name, prefabs);
		go.AddComponent<UILabel>();
		Tween<TweenPosition>(go, 1, "hideself").to = new Vector3(0, 100, 0);
		go.AddComponent<hidelabel>();
		return go;
	}

	// An overlay that removes itself, or calls another DestroySelf message, when its tween ends.
	static DestroySelf Overlay(string name, float duration, string call) {
		// The finishing call selects which DestroySelf method runs; callers pass "Destroyself",
		// "getNext" or "DestroyAll" and then set next or names on the returned component.
		GameObject go = Make(name, prefabs);
		go.AddComponent<UISprite>();
		Tween<TweenScale>(go, duration, call);
		return go.AddComponent<DestroySelf>();
	}

	/// <summary>
	/// Panels start hidden unless active is passed; only PanelMain on level 0 does.
	/// </summary>
	static UIPanel Panel(GameObject anchor, string name, bool active = false) {
		GameObject go = Make(name, anchor);
		go.SetActive(active);
		return go.AddComponent<UIPanel>();
	}

	/// <summary>
	/// Both levels get the same tree; it differs only in whether PanelMain starts active. Game
	/// finds PanelTips by the path "UI Root (2D)/Camera/Anchor/PanelTips", so renaming any object
	/// on that path breaks that lookup. PanelTips itself is not stored on UIManager.
	/// </summary>
	static UIManager Interface(int level) {
		GameObject root = Make("UI Root (2D)", null);
		UIManager ui = root.AddComponent<UIManager>();
		GameObject anchor = Make("Anchor", Make("Camera", root));
		Make("PanelTips", anchor).AddComponent<UIPanel>();
		ui.panelMain = Panel(anchor, "PanelMain", level == 0);
		ui.panelExit = Panel(anchor, "PanelExit");
		ui.panelCMB = Panel(anchor, "PanelCMB");
		ui.panelCMT = Panel(anchor, "PanelCMT");
		ui.panelStory = Panel(anchor, "PanelStory");
		ui.panelSurvive = Panel(anchor, "PanelSurvive");
		ui.panelCG = Panel(anchor, "PanelCG");
		ui.panelSVGun = Panel(anchor, "PanelSVGun");
		ui.panelLV = Panel(anchor, "PanelLV");
		ui.panelACH = Panel(anchor, "PanelACH");
		ui.panelSVACH = Panel(anchor, "PanelSVACH");
		ui.panelLoading = Panel(anchor, "PanelLoading");
		ui.panelPause = Panel(anchor, "PanelPause");
		ui.panelGameOver = Panel(anchor, "PanelGameOver");
		ui.panelSuc = Panel(anchor, "PanelSuc");

		// The buy panel and the upgrade panel use the same child names (Money, Damage, FireRate,
		// Ammo, Reload); only the parent panel tells them apart.
		GameObject cg = ui.panelCG.gameObject, lv = ui.panelLV.gameObject;
		ui.CGmoney = Label("Money", cg);
		ui.SpriteDam = Sprite("Damage", cg);
		ui.SpriteFd = Sprite("FireRate", cg);
		ui.SpriteAm = Sprite("Ammo", cg);
		ui.SpriteRt = Sprite("Reload", cg);
		ui.LVmoney = Label("Money", lv);
		ui.SpriteLVDam = Sprite("Damage", lv);
		ui.SpriteLVFd = Sprite("FireRate", lv);
		ui.SpriteLVAm = Sprite("Ammo", lv);
		ui.SpriteLVRt = Sprite("Reload", lv);
		ui.buttonUpgrade = Make("ButtonUpgrade", lv);
		ui.lvupMoney = Label("Price", ui.buttonUpgrade);
		ui.guns = Make("Guns", lv);
		// Six slots, one per gun that Game builds. gunYellow, gunBuy and LVgunLock are not created
		// here, so UIManager must already hold them with at least six entries each, or the
		// indexing throws.
		for (int i = 0; i < 6; i++) {
			ui.gunYellow[i] = Hidden(Make("Yellow" + (i + 1), cg));
			ui.gunBuy[i] = Make("BuyGun" + (i + 1), cg);
			ui.LVgunLock[i] = Make("Lock", Make("gun" + (i + 1), ui.guns));
		}

		// The success and game-over panels get the same set of labels; on game over, the back and
		// OK buttons start hidden, while on success they start visible.
		GameObject suc = ui.panelSuc.gameObject, over = ui.panelGameOver.gameObject;
		ui.missionMessage1 = Label("Message", suc);
		ui.successKilled = Label("Killed", suc);
		ui.successMoney = Label("Money", suc);
		ui.sucAchMoney = Label("AchievementMoney", suc);
		ui.sucAchParent = Make("Achievements", suc);
		ui.sucBackButton = Make("ButtonBack", suc);
		ui.sucOkButton = Make("ButtonOk", suc);
		ui.missionMessage2 = Label("Message", over);
		ui.gameoverKilled = Label("Killed", over);
		ui.gameoverMoney = Label("Money", over);
		ui.GameOverAchMoney = Label("AchievementMoney", over);
		ui.GameOverAchParent = Make("Achievements", over);
		ui.OverBackButton = Hidden(Make("ButtonBack", over));
		ui.OverOkButton = Hidden(Make("ButtonOk", over));
		// One message per scene that Game builds (scene1 to scene17); index 0 reads "Scene 1
		// cleared". missionMessage is not created here and must already hold 17 entries.
		for (int i = 0; i < 17; i++) ui.missionMessage[i] = "Scene " + (i + 1) + " cleared";

		ui.loading = Sprite("Bar", ui.panelLoading.gameObject);
		ui.loadLabel = Label("Percent", ui.panelLoading.gameObject);
		ui.soundOn = Sprite("SoundOn", anchor);
		ui.soundOff = Sprite("SoundOff", anchor);
		// Only the sound-on icon shows at the start.
		ui.soundOff.gameObject.SetActive(false);
		ui.crow1 = Hidden(Make("Crow1", anchor));
		ui.crow1.AddComponent<AudioSource>();
		ui.crow1.AddComponent<crowfly>();
		// Crow2 is a direct child of the anchor; Game relies on this to get the anchor back
		// through crow2's parent.
		ui.crow2 = Make("Crow2", anchor);
		ui.maincollider = Hidden(Make("MainCollider", anchor));

		ui.achieveGrid = Make("Grid", ui.panelACH.gameObject);
		ui.achievParent = Make("AchievementPopups", anchor);
		// Unlike the gun arrays, the three achievement arrays are created here, sized for 30
		// achievements.
		ui.achievementUI = new GameObject[30];
		ui.achieveSprite = new GameObject[30];
		ui.achieveMoney = new int[30];
		// Each achievement gets an inactive "SpriteDui" under its grid item, a popup label and an
		// icon under prefabs, and a reward of 100 * (i + 1), so achievement 0 pays 100 and
		// achievement 29 pays 3000. The popup and icon names count from 0, but the grid items
		// count from 1: "Achievement0" pairs with "ItemAch1".
		for (int i = 0; i < 30; i++) {
			Hidden(Make("SpriteDui", Make("ItemAch" + (i + 1), ui.achieveGrid)));
			ui.achievementUI[i] = Popup("Achievement" + i);
			ui.achievementUI[i].GetComponent<UILabel>().text = "achievement " + i;
			ui.achieveSprite[i] = Make("AchievementIcon" + i, prefabs);
			ui.achieveMoney[i] = 100 * (i + 1);
		}
		// The combo popup holds a second label, "Labelcombo", as a child of its own label.
		ui.combosUI = Popup("Combo");
		Label("Labelcombo", ui.combosUI);
		ui.missUI = Popup("Miss");
		ui.missUI.GetComponent<UILabel>().text = "miss";
		return ui;
	}

	/// <summary>
	/// Builds the main menu: music, the survive lock on PanelCMT, the quit button, blinking eyes,
	/// scrolling clouds, an fps counter and a mouse-look camera. prefabs must be set before
	/// Interface, because Interface creates popups.
	/// </summary>
	static void Menu() {
		prefabs = Hidden(Make("Prefabs", null));
		UIManager ui = Interface(0);
		Make("MenuMusic", null).AddComponent<AudioSource>().gameObject.AddComponent<menuAudio>();
		Make("SurviveLock", ui.panelCMT.gameObject).AddComponent<SurviveLock>();
		Make("quitbutton", ui.panelMain.gameObject).AddComponent<quitbutton>();
		GameObject eyes = Make("Eyes", ui.panelMain.gameObject);
		SpriteAnimation blink = eyes.AddComponent<SpriteAnimation>();
		blink.speed = 4;
		blink.mySprite = new UISprite[4];
		for (int i = 0; i < 4; i++) blink.mySprite[i] = Sprite("Eye" + (i + 1), eyes);
		// Only the first of the four eye frames starts visible.
		for (int i = 1; i < 4; i++) blink.mySprite[i].gameObject.SetActive(false);
		GameObject clouds = Make("Clouds", null);
		clouds.AddComponent<Renderer>();
		clouds.AddComponent<UVAnimation>().speed = 0.1f;
		Make("fps", null).AddComponent<fps>();
		Make("MenuCamera", null).AddComponent<MouseLook>();
	}

	/// <summary>
	/// The build order matters: the guns need the camera and crosshair, the zombies need the
	/// player, camera, knife and pickups, and the scenes need the zombies' SceneManager and the two
	/// environment objects.
	/// </summary>
	static void Game() {
		prefabs = Hidden(Make("Prefabs", null));
		UIManager ui = Interface(1);
		// Interface does not return the anchor, so it is recovered through Crow2's parent.
		// GameObject.Find finds only active objects, and PanelTips stays active, so the lookup
		// works.
		GameObject anchor = ui.crow2.transform.parent.gameObject, tips = GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips");

		GameObject gm = Make("GameManager", null);
		GameManager game = gm.AddComponent<GameManager>();
		gm.AddComponent<AudioSource>();
		game.backMusic1 = Sound("music1");
		game.backMusic2 = Sound("music2");
		game.backMusic3 = Sound("music3");
		game.smallDoorOpen = Sound("smalldoor");
		game.bigDoorOpen = Sound("bigdoor");
		game.doorShake = Sound("doorshake");
		game.windowBroken = Sound("window");

		// The player stands 5.5 units up at the world origin, tagged "Player".
		GameObject player = Make("Player", null, 0, 5.5f, 0);
		player.tag = "Player";
		game.player = player;
		player.AddComponent<playerstate>();
		player.AddComponent<PlayerControl>();
		player.AddComponent<AudioListener>();
		Clips(player, 2, "leftright");
		// The guns sit under Player/Camera/GunHolder, so this box has the same root as the guns;
		// gunfire skips any hit whose root matches its own, so the player cannot shoot this box.
		Make("Cube1", player).AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
		GameObject camera = Make("Camera", player);
		gunCamera = camera.AddComponent<Camera>();

		// The crosshair starts hidden; its localPosition under the anchor is the offset from the
		// screen centre that gunfire aims through.
		firecross = Hidden(Make("firecross", anchor));
		UISprite small = Sprite("smallcross", firecross), reload = Sprite("reloadrotate", firecross);
		small.gameObject.AddComponent<smallcross>();
		reload.gameObject.AddComponent<reloadrotate>();
		// The reload spinner starts off; gunfire's reload turns it on and hides the small cross
		// until reloaded.
		reload.gameObject.SetActive(false);
		GameObject withGun = Hidden(Make("WithGun", anchor));
		Make("ButtonFire", withGun);
		Make("ButtonChange", withGun);

		// GunHolder is a child of the camera, so the guns follow the camera.
		GunLook look = Make("GunHolder", camera).AddComponent<GunLook>();
		look.firecross = firecross;
		look.withGun = withGun;
		look.smallcross = small;
		look.reloadrotate = reload;
		look.spraycross = Sprite("spraycross", anchor);
		look.gunNums = 6;
		look.gun = new GameObject[6];
		// Gun i has damage 40 + 20i (40, 60 … 140) and a clip of 6 + 2i rounds (6 … 16), and every
		// gun reloads in 2 seconds. Each gun starts hidden and gets a flash light that starts at
		// intensity 0.
		for (int i = 0; i < 6; i++) {
			GameObject g = look.gun[i] = Hidden(Make("gun" + (i + 1), look.gameObject));
			gunfire gun = g.AddComponent<gunfire>();
			gun.damage = 40 + 20 * i;
			gun.clipSize = 6 + 2 * i;
			gun.reloadTime = 2;
			gun.cam = gunCamera;
			gun.firecross = firecross;
			gun.smallcross = small;
			gun.reloadrotate = reload;
			g.AddComponent<MuzzleFlash>();
			GameObject flash = Make("Flash", g);
			flash.AddComponent<Light>().intensity = 0;
			flash.AddComponent<FadeLightInstant>().fadeTime = 0.1f;
			flash.AddComponent<ParticleEmitter>();
		}
		// Gun2 passes through up to 3 colliders per shot; gunfire gives every gun without
		// BulletPenetration a value of 1.
		look.gun[1].AddComponent<BulletPenetration>().penetrateValue = 3;

		// Prefabs: popups, overlays, effects, pickups, the knife and the zombies.
		GameObject blood = Make("BloodHit", prefabs), pool = Make("BloodPool", prefabs), headBlood = Make("HeadBlood", prefabs);
		// Three pickup templates in a fixed order (bomb, coin, health), each with its own popup;
		// all six zombies' damage receivers share this one array.
		GameObject[] pickups = new GameObject[3];
		pickups[0] = Make("BombPickup", prefabs);
		pickups[0].AddComponent<BombPickup>().addbomb = Popup("AddBomb");
		pickups[1] = Make("CoinPickup", prefabs);
		pickups[1].AddComponent<CoinPickup>().addmoney = Popup("AddMoney");
		pickups[2] = Make("HealthPickup", prefabs);
		pickups[2].AddComponent<HealthPickup>().addhealth = Popup("AddHealth");

		GameObject knife = Make("Knife", prefabs);
		knife.layer = 13;
		knife.AddComponent<AudioSource>();
		// With gravity off, the knife flies straight along whatever velocity it is given.
		knife.AddComponent<Rigidbody>().useGravity = false;
		knife.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.3f);
		Flyknife fly = knife.AddComponent<Flyknife>();
		fly.cam = gunCamera;
		fly.daoba = Make("Daoba", prefabs);
		fly.daoba.AddComponent<daoba>();
		fly.knifehit = Make("KnifeHit", prefabs);
		fly.collisonsound = new AudioClip[] { Sound("knifehit") };

		SceneManager scenes = Make("SceneManager", null).AddComponent<SceneManager>();
		scenes.player = player;
		scenes.tipsParent = tips;
		// The black overlay scales over 1 second and then calls "Destroyself".
		scenes.blackUI = Overlay("Black", 1, "Destroyself").gameObject;
		scenes.zombies = new GameObject[6];
		// Six hidden zombie templates under prefabs, stored at index n - 1 and numbered by
		// zombieID 1 to 6.
		for (int n = 1; n <= 6; n++) {
			GameObject z = Hidden(Make("Zombie" + n, prefabs));
			z.AddComponent<AudioSource>();
			// The clips are given three lengths: 1 s for this group, 0.8 s for the attacks and
			// knife throw, and 1.5 s for the transition clips.
			Clips(z, 1, "idle", "walk", "run", "crawl", "doctorrun", "idlecrawl", "sit", "grovel", "lie", "hitted", "fall", "falldead", "die1", "die2");
			Clips(z, 0.8f, "attack1", "attack2", "fallattack", "throwknife");
			Clips(z, 1.5f, "pochuang1", "pochuang2", "sittostand", "crawltostand", "lietostand", "beddown");
			ZombieDamageReceiver r = z.AddComponent<ZombieDamageReceiver>();
			r.zombieID = n;
			r.deathSound = Sound("death");
			r.headshotsound = Sound("headshot");
			r.pickups = pickups;
			r.particles = blood;
			r.deadparticles = pool;
			r.headparticles = headBlood;
			r.headshotted = Popup("HeadShot");
			// gunfire sends LegShot only to a collider named "leg" and checks for a headshot
			// component on the head, so these names and components decide the hit type.
			Make("head", z, 0, 1.7f).AddComponent<headshot>().gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			Make("body", z, 0, 1).AddComponent<BoxCollider>().size = new Vector3(0.8f, 0.8f, 0.5f);
			Make("leg", z, 0, 0.3f).AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			Make("Blood", z).AddComponent<ParticleSystem>();
			// Zombie5 throws knives from a point 1.5 up and 0.6 behind its origin, using the knife
			// template's Rigidbody. It gets no CharacterController, ZombieMovement or
			// ZombieAttack; every other zombie gets all three and deals 10 damage per attack.
			if (n == 5) {
				throwknife thrower = z.AddComponent<throwknife>();
				thrower.knifepoint = Make("knifepoint", z, 0, 1.5f, -0.6f).transform;
				thrower.knife = knife.GetComponent<Rigidbody>();
				thrower.player = player.transform;
			} else {
				z.AddComponent<CharacterController>();
				ZombieMovement move = z.AddComponent<ZombieMovement>();
				move.maincam = camera;
				move.transCenter = Make("center", z).transform;
				ZombieAttack attack = z.AddComponent<ZombieAttack>();
				attack.target = player.transform;
				attack.damage = 10;
			}
			foreach (Transform part in z.GetComponentsInChildren<Transform>()) part.gameObject.layer = 11;
			scenes.zombies[n - 1] = z;
		}

		// Scenes 1 and 2 use the hidden hospital object as their environment, and scenes 3 to 17
		// use dating.
		GameObject world = Make("World", null);
		GameObject hospital = Hidden(Make("hospital", world)), dating = Hidden(Make("dating", world));
		GameObject all = Make("Scenes", null);
		scenes.scenes = all;
		// Each of the 17 scenes starts hidden under "Scenes", with a Startposition child and empty
		// start and end animation lists that StoryStart may replace. Scenes 3 to 17 are identical:
		// one death mission with two chained zombies.
		for (int s = 1; s <= 17; s++) {
			GameObject scene = Hidden(Make("scene" + s, all));
			sceneinfo info = scene.AddComponent<sceneinfo>();
			info.sceneObject = s < 3 ? hospital : dating;
			info.sceneDonghua = new GameObject[0];
			info.sceneEndDonghua = new GameObject[0];
			Make("Startposition", scene);
			if (s == 1) StoryStart(scene, info);
			else if (s == 2) Chain(scene, info);
			else {
				info.missionList = new int[] { 1 };
				GameObject mission = Mission(scene, 1, Missionmode.DeathMode, 2);
				mission.GetComponent<missioninfo>().zombieNums = 2;
				// A walking zombie at (0, 0, 10) leads on to a running one at (2, 0, 14); Point
				// returns the zombieinfo, so the second point's transform can be assigned inline.
				Point(mission, "zombie1", Zombiestye.walk, 0, 0, 10).nextzombie = Point(mission, "zombie2", Zombiestye.run, 1, 2, 14).transform;
			}
		}
	}

	/// <summary>
	/// The mission object and its "playerposition" child are placed relative to the scene; the
	/// player's target lies z units ahead, and every mission starts with a rotateSpeed of 5.
	/// </summary>
	static GameObject Mission(GameObject scene, int n, Missionmode mode, float z) {
		GameObject mission = Make("mission" + n, scene);
		missioninfo info = mission.AddComponent<missioninfo>();
		info.myMode = mode;
		info.rotateSpeed = 5;
		Make("playerposition", mission, 0, 0, z);
		return mission;
	}

	/// <summary>
	/// Every spawn point stands at height 0 relative to its parent, with speed 2 and nexttime 2.
	/// </summary>
	static zombieinfo Point(GameObject parent, string name, Zombiestye style, int type, float x, float z) {
		zombieinfo info = Make(name, parent, x, 0, z).AddComponent<zombieinfo>();
		info.myStye = style;
		info.zombietype = type;
		info.zombiespeed = 2;
		info.nexttime = 2;
		return info;
	}

	// Scene 1: intro and ending overlays, a find mission, a zombie chain and a frozen group.
	static void StoryStart(GameObject scene, sceneinfo info) {
		info.missionList = new int[] { 1, 2, 3, 3 };
		// Intro1 runs for 2.5 s and then calls getNext, which is given IntroText (2 s, then
		// Destroyself). Intro2 runs for 2.9 s and then calls DestroyAll on "Intro1(Clone)", the
		// name Unity gives an instantiated copy of Intro1.
		DestroySelf intro = Overlay("Intro1", 2.5f, "getNext");
		intro.next = Overlay("IntroText", 2, "Destroyself").gameObject;
		DestroySelf intro2 = Overlay("Intro2", 2.9f, "DestroyAll");
		intro2.names = new string[] { "Intro1(Clone)" };
		info.sceneDonghua = new GameObject[] { intro.gameObject, intro2.gameObject };
		info.sceneEndDonghua = new GameObject[] { Overlay("Ending1", 2, "Destroyself").gameObject };
		// The poster is added to the hospital object, which is scene 1's sceneObject, with
		// hideAfterScene set to 2.
		Make("Poster", info.sceneObject).AddComponent<HideInScene>().hideAfterScene = 2;

		// The door turns about a separate hinge object placed beside it at x 0.5 in the scene, not
		// under the door; the gate slides instead, with a distance of 2 at speed 2.
		GameObject door = Make("Door", scene, 1, 4, 4);
		Clips(door, 1, "Take 001");
		dooropen swing = door.AddComponent<dooropen>();
		swing.rotAnchor = Make("hinge", scene, 0.5f, 4, 4).transform;
		swing.openAngle = 90;
		swing.speed = 90;
		swing.openScene = 99;
		GameObject gate = Make("Gate", scene, 0, 4, 8);
		Clips(gate, 1, "Take 001");
		dooropen2 slide = gate.AddComponent<dooropen2>();
		slide.distance = 2;
		slide.speed = 2;
		slide.openScene = 99;
		GameObject window = Make("Window", scene, 3, 4, 14);
		Clips(window, 1, "Take 001");
		window.AddComponent<WindowBroken>();

		// In the find mission, the player walks to z 3 and is turned 20 degrees, the medkit placed
		// at (0, 5, 4) is the item to find, and the door is the scene animation.
		GameObject find = Mission(scene, 1, Missionmode.FindMode, 3);
		missioninfo m1 = find.GetComponent<missioninfo>();
		m1.waittime = 1;
		m1.camerashake = true;
		m1.Endshowgun = true;
		m1.sceneAnm = door;
		m1.tips = Label("TipStart", prefabs, "Find a weapon").gameObject;
		m1.endTips = Label("TipEnd", prefabs, "Got it").gameObject;
		m1.daoju = Make("Medkit", scene, 0, 5, 4);
		find.transform.FindChild("playerposition").localRotation = Quaternion.Euler(0, 20, 0);

		// Three chained zombies: walk, then run, then knife. zombie2's animation object is the
		// window.
		GameObject death = Mission(scene, 2, Missionmode.DeathMode, 6);
		missioninfo m2 = death.GetComponent<missioninfo>();
		m2.zombieNums = 3;
		m2.isRun = true;
		m2.sceneAnm = gate;
		m2.endAchievement = Popup("8");
		m2.endAchievement.GetComponent<UILabel>().text = "achievement";
		zombieinfo z1 = Point(death, "zombie1", Zombiestye.walk, 0, -3, 14);
		GameObject line = Make("line", z1.gameObject);
		// Setting the world position of line to zero after parenting makes p1 and p2 offsets from
		// the world origin rather than from zombie1's point, since no parent here is rotated or
		// scaled.
		line.transform.position = Vector3.zero;
		Make("p1", line, -3, 0, 11);
		Make("p2", line, 0, 0, 9);
		zombieinfo z2 = Point(death, "zombie2", Zombiestye.run, 1, 2, 14);
		z2.zAnimation = window;
		zombieinfo z3 = Point(death, "zombie3", Zombiestye.knife, 4, 0, 16);
		z1.nextzombie = z2.transform;
		z2.nextzombie = z3.transform;

		// The two zombies sit under one "zombies" group and are not chained; this mission turns at
		// a speed of 30 instead of 5 and squats the camera.
		GameObject frozen = Mission(scene, 3, Missionmode.SceondMode, 8);
		missioninfo m3 = frozen.GetComponent<missioninfo>();
		m3.rotateSpeed = 30;
		m3.camerasquat = true;
		GameObject group = Make("zombies", frozen);
		Point(group, "zombie1", Zombiestye.sit, 2, 0, 12);
		Point(group, "zombie2", Zombiestye.lie, 3, 0, 15);
	}

	// Scene 2: one zombie of each remaining style, one after another.
	static void Chain(GameObject scene, sceneinfo info) {
		// Scene 2 has one death mission with six chained zombies in front of a shaking cabinet.
		info.missionList = new int[] { 1 };
		GameObject cabinet = Make("Cabinet", scene, -3, 4, 12);
		Clips(cabinet, 1, "Take 001");
		cabinet.AddComponent<doorshake>();
		GameObject mission = Mission(scene, 1, Missionmode.DeathMode, 2);
		Zombiestye[] styles = { Zombiestye.crawl, Zombiestye.doctorrun, Zombiestye.pochuang1, Zombiestye.pochuang2, Zombiestye.grovel, Zombiestye.beddown };
		int[] types = { 0, 2, 1, 3, 5, 0 };
		mission.GetComponent<missioninfo>().zombieNums = styles.Length;
		zombieinfo last = null;
		// The points are built from last to first, so each can point to the one made just before
		// it: i = 5 (beddown) gets null, i = 4 (grovel) points to zombie6, and so on, until
		// zombie1 (crawl) points to zombie2. x = i - 3 spreads the points from -3 to 2 at z 12,
		// and types runs parallel to styles.
		for (int i = styles.Length - 1; i >= 0; i--) {
			zombieinfo point = Point(mission, "zombie" + (i + 1), styles[i], types[i], i - 3, 12);
			point.nextzombie = last == null ? null : last.transform;
			// Only the pochuang1 zombie (zombie3) gets the cabinet as its animation object.
			if (styles[i] == Zombiestye.pochuang1) point.zAnimation = cabinet;
			last = point;
		}
	}
}
