/*
 * Runs level progression: reads the saved mode and scene number, activates that scene's child,
 * plays intro animations on timers, then runs the scene's missions in listed order. MissionStart
 * sets a target point and starts the player moving; Update detects arrival, sets stance and, for
 * find and second modes, schedules MissionEnd, while death mode spawns zombies along a timed
 * chain. MissionEnd advances through NextMission until the list runs out, then SceneEnd saves
 * progress and shows success. Static fields such as zombieList, finishAchiev, playposition,
 * playermove, gamemode and self are shared with other scripts.
 */
using UnityEngine;
using System.Collections;

public class SceneManager : MonoBehaviour {
	
	private GameObject scene;
	public GameObject scenes;
	
	public GameObject[] zombies;
	
	public static int totalZombieNum;
	public static int ZombieNum;
	
	/// <summary>
	/// Recreated in Start, filled as zombies spawn or activate, and cleared by MissionEnd so
	/// arrival messages reach only the current mission's zombies.
	/// </summary>
	public static ArrayList zombieList;		//列表用于存储上场的所有僵尸
	/// <summary>
	/// Holds achievement ids from GameManager.AddAchievementId and from mission endAchievement
	/// object names.
	/// </summary>
	public static ArrayList finishAchiev;

	public static Missionmode currentMode;
	
	private bool cameraShake;
	float nTime;
	
	Transform nextzombie;
	
	public static bool playermove;

	public GameObject player;
	public static Vector3 playposition;
	public static Quaternion playrotation;
	
	float tTime;
	float mTime;
	float jTime;
	
	Transform timeZombie;
	
	bool canchu;
	/// <summary>
	/// The -1 is replaced in Awake by the saved scene for the current mode.
	/// </summary>
	public int currentScene = -1;
	public int[] sceneList = new int[]{1,2,3};
	
	public float playerY = 5.5f;
	float zTime = 500;
	
	float erfloorY = 4.68f;
	
	public Animation sceneA;
	public static bool erlou;
	
	public static SceneManager self = null;
	
	public static int gamemode;
	
	public Transform endlessTrans;
	
	/// <summary>
	/// Reads the saved game mode first, so the scene comes from that mode's key.
	/// </summary>
	private void Awake () {
		self = this;
		gamemode =PlayerPrefs.GetInt("gameMode",1);
	// Mode 2 reads its own key with default 2; other modes default to 1, so fresh mode-1 data
	// starts at scene 1.
	if(gamemode ==2){
	currentScene = PlayerPrefs.GetInt("CurrentScene2",2);
	}else{
		currentScene = PlayerPrefs.GetInt("CurrentScene",1);
	}
	}
	
	// Use this for initialization
	void Start () {
		// The mode is read again here; both branches set up the same lists and start the scene.
		gamemode =PlayerPrefs.GetInt("gameMode",1);

		if(gamemode ==2){
			zombieList = new ArrayList();
			finishAchiev = new ArrayList();
			ZombieNum = -1;
			if(currentScene>1){
			sceneshowgun();
			}
			if(scenes == null){
				scenes = GameObject.Find("Scenes");
			}
			SceneStart();
		}else{
			zombieList = new ArrayList();
			finishAchiev = new ArrayList();
			ZombieNum = -1;
			if(currentScene>1){
			sceneshowgun();
			}
			if(scenes == null){
				scenes = GameObject.Find("Scenes");
			}
			SceneStart();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Mission movement halts while paused or after GameOver marks the player dead.
		if(GameManager.State != GameState.Run)return;
		if(GameManager.playerdead)return;
		if(gamemode==1||gamemode==2){
			if(sceneA&&playermove)
			{
				// The scene animation fires when the player comes within 1 unit of the target, and
				// sceneA is cleared so it fires once per mission.
				if(Vector3.Distance(player.transform.position,playposition)<1)
				{
					sceneA.SendMessage("PlayAnimation",SendMessageOptions.DontRequireReceiver);
					sceneA=null;
				}
				
			}
			
			// Arrival uses a tighter 0.05 threshold; clearing playermove stops this block from
			// running again until playertrans sets it.
			if(playermove&&Vector3.Distance(player.transform.position,playposition)<0.05f){
				
				
				playermove = false;
				playerstate.mPlayerState = PlayerState.Stop;
				
				if(cameraShake)
					player.animation.Play("leftright");
				
				if(curMission.GetComponent<missioninfo>().camerasquat)
					playerstate.mPlayerState = PlayerState.Squat;
				
				if(currentMode == Missionmode.SceondMode && curMission.GetComponent<missioninfo>().sceondScene ==2){
					float delayTime = 0;
					if(cameraShake)
						delayTime += 2;
					if(curMission.GetComponent<missioninfo>().camerasquat)
						delayTime+=2;
					Invoke("MissionEnd",delayTime);
				}
				
				if(currentMode == Missionmode.FindMode){
					// Find missions end after waittime plus 2 s each for shake and squat; e.g.
					// waittime 3 with both gives 7 s.
					float delayTime = curMission.GetComponent<missioninfo>().waittime;
					if(cameraShake)
						delayTime += 2;
					if(curMission.GetComponent<missioninfo>().camerasquat)
					   delayTime+=2;
					Invoke("MissionEnd",delayTime);
				}
				
				if(zombieList !=null){
					foreach(GameObject z in zombieList){
						// Each live zombie is told to retarget once the player stops.
						z.SendMessage("SetTarget");
					}
				}
			}
		}
	}

	void SceneStart(){

		// The scene child must be named "scene" plus the number, e.g. scene3; playerstate data is
		// reset per scene.
		scene = scenes.transform.FindChild("scene"+currentScene).gameObject;
		scene.SetActive(true);
		playerstate.self.DataReset();
		missionlist = scene.GetComponent<sceneinfo>().missionList;
		curUINum = 0;
		if(gamemode ==1){
			// With N intro animations, UIdonghua runs at 0, 3, 6 s and so on; the last call
			// schedules generateScene and MissionStart, e.g. at 8 s and 10 s for N = 3.
			if(scene.GetComponent<sceneinfo>().sceneDonghua.Length >0)//startdonghua
			{
				UINum = scene.GetComponent<sceneinfo>().sceneDonghua.Length;
				UITime = 0;
				Invoke("generateScene",1);
				for(int i = 0;i<UINum;i++)
				{
					Invoke("UIdonghua",UITime);
					UITime += 3;
				}
			}else{
				NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"),blackUI);
				Invoke("generateScene",1);
				Invoke("MissionStart",2);
			}
		}else{
			NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"),blackUI);
			generateScene();
			Invoke("MissionStart",1);
		}
	}
	
	/// <summary>
	/// A scene object shared by consecutive scenes is left active; only a different object swaps,
	/// hiding the previous one.
	/// </summary>
	void generateScene(){
		if(sceneClone==null){
			sceneClone = scene.GetComponent<sceneinfo>().sceneObject;
			sceneClone.SetActive(true);
		}
		else if(sceneClone!=scene.GetComponent<sceneinfo>().sceneObject){	//新一个场景的话就把上一个场景的对象隐藏
			sceneClone.SetActive(false);
			sceneClone = scene.GetComponent<sceneinfo>().sceneObject;
			sceneClone.SetActive(true);
		}
		
		if(sceneClone.name == "dating"){
			// The "dating" object sits at height 3.2 in scene 15 and 3.6 in every other scene.
			if(currentScene==15){
				sceneClone.transform.localPosition = new Vector3(sceneClone.transform.localPosition.x,3.2f,sceneClone.transform.localPosition.z);
			}else{
				sceneClone.transform.localPosition = new Vector3(sceneClone.transform.localPosition.x,3.6f,sceneClone.transform.localPosition.z);
			}
		}
		// The player keeps the start marker's x, z and rotation but always stands at playerY.
		player.transform.position = new Vector3(scene.transform.FindChild("Startposition").transform.position.x,
		                                        playerY,
		                                        scene.transform.FindChild("Startposition").transform.position.z);
		player.transform.rotation = scene.transform.FindChild("Startposition").transform.rotation;
	}
	
	public int[] missionlist;
	public GameObject curUI;
	public int curUINum;
	public int UINum;
	float UITime;	//用于计算播放动画的时间间隔
	
	public GameObject blackUI;
	GameObject sceneClone;	//显示场景的
	
	/// <summary>
	/// Each call shows the animation at curUINum and advances it, so SceneStart must have reset
	/// curUINum to 0.
	/// </summary>
	void UIdonghua(){	//播放动画，当前的任务数实例场景
		
		curUI = scene.GetComponent<sceneinfo>().sceneDonghua[curUINum];
		NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"),curUI);
		curUINum ++;
		if(curUINum == UINum){
			curMisNum = 0;
			Invoke("generateScene",2);
			Invoke("MissionStart",4);
		}
	}
	
	/// <summary>
	/// Same counter scheme as UIdonghua for the ending animations, finishing with the success
	/// screen 3 s after the last.
	/// </summary>
	void UIEnddonghua(){
		curUI = scene.GetComponent<sceneinfo>().sceneEndDonghua[curUINum];
		NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"),curUI);
		curUINum ++;
		if(curUINum == UINum){
			curMisNum = 0;
			Invoke("showSuc",3);
		}
	}
	
	void sceneshowgun(){
		player.BroadcastMessage("showgun",1,SendMessageOptions.DontRequireReceiver);
	}
	void showSuc(){
	UIManager.self.MissionSuccess();
	UIManager.self.StartCoroutine("DataCount");
	}
	
	void SceneEnd(){
		// Progress saves the next scene number while at scene 17 or lower; finishing 17 saves 18.
		if(currentScene <=17){
			if(gamemode ==1){
				PlayerPrefs.SetInt("CurrentScene",currentScene+1);
			}else{
				PlayerPrefs.SetInt("CurrentScene2",currentScene+1);
			}
		}
		curUINum = 0;
		if(gamemode ==1){
			if(scene.GetComponent<sceneinfo>().sceneEndDonghua.Length >0)//startdonghua
			{
				UINum = scene.GetComponent<sceneinfo>().sceneEndDonghua.Length;
				UITime = 0;
				for(int i = 0;i<UINum;i++)
				{
					Invoke("UIEnddonghua",UITime);
					UITime += 3;
				}
			}else{
				showSuc();
			}
		}else{
			showSuc();
		}
	}
	
	/// <summary>
	/// Past scene 17 the second-mode lock flag is set and level 0 loads instead of another scene.
	/// </summary>
	public void Nextscene(){
		curMisNum = 0;
		currentScene ++;
		
		if(currentScene>17)
		{
			PlayerPrefs.SetInt("game2ModeLock",1);
			Application.LoadLevel(0);		//返回主界面
			return;
		}
		scene.SetActive(false);
		SceneStart();
	}
	
	public int curMisNum;
	
	Transform curMission;
	/// <summary>
	/// Mission children are found as "mission" plus the id from missionlist at curMisNum; repeating
	/// an id reaches the same object again.
	/// </summary>
	void MissionStart(){
	curMission = scene.transform.FindChild("mission"+missionlist[curMisNum]);
	cameraShake =  curMission.GetComponent<missioninfo>().camerashake;
	currentMode = curMission.GetComponent<missioninfo>().myMode;
	if(gamemode ==1){
		if(curMission.GetComponent<missioninfo>().sceneAnm){	//检测场景动画
			sceneA = curMission.GetComponent<missioninfo>().sceneAnm.GetComponent<Animation>();
			
		}else{
			sceneA = null;
		}
		}else{
			sceneA = null;
		}
		if(gamemode ==1){
		if(curMission.GetComponent<missioninfo>().tips){		//显示任务提示的UI
			startTips = NGUITools.AddChild(tipsParent,curMission.GetComponent<missioninfo>().tips);
			showTips();
		}
		else{
			startTips = null;
		}
	}else{
		startTips = null;
	}
			// The target keeps the player's current height rather than the marker's, so the
			// arrival checks in Update measure from the marker's x and z.
			playposition = new Vector3(curMission.FindChild("playerposition").transform.position.x,player.transform.position.y,curMission.FindChild("playerposition").transform.position.z);
			playrotation= curMission.FindChild("playerposition").transform.rotation;
		// Rotation speed is clamped to 1..20, e.g. 0 becomes 1.
		player.GetComponent<PlayerControl>().rotateSpeed=Mathf.Clamp(curMission.GetComponent<missioninfo>().rotateSpeed,1,20);
		// With start tips shown, movement waits 3 s, one second past the tips' 2 s lifetime.
		if(startTips){
			Invoke("playertrans",3);
		}else{
			Invoke("playertrans",0);
		}
		Invoke("Changemode",0);
	}
	
	/// <summary>
	/// Once the index passes the last mission the scene ends instead.
	/// </summary>
	void NextMission(){
		curMisNum++;
		if(curMisNum >= missionlist.Length)
		{
			SceneEnd();
		}else 
		{
			MissionStart();
		}
	}
	
	
	/// <summary>
	/// Called by Invoke from Update for find and second modes.
	/// </summary>
	void MissionEnd(){
		if(curMission.GetComponent<missioninfo>().Endshowgun){
			PlayerPrefs.SetInt("lock1",1);
			PlayerPrefs.SetInt("lock2",1);
			PlayerPrefs.SetInt("firstplay",1);
			Invoke("sceneshowgun",1);
		}
		if(gamemode ==1){
		if(curMission.GetComponent<missioninfo>().endTips){
			endTips = NGUITools.AddChild(tipsParent,curMission.GetComponent<missioninfo>().endTips);
			showEndTips();
		}
		else{
			endTips = null;
		}
	}else{
		endTips = null;
	}
			if(curMission.GetComponent<missioninfo>().endAchievement){
			// The endAchievement object's name must parse as an integer, otherwise int.Parse
			// throws.
			finishAchiev.Add(int.Parse(curMission.GetComponent<missioninfo>().endAchievement.name));
			endAchievement = NGUITools.AddChild(tipsParent,curMission.GetComponent<missioninfo>().endAchievement);
			showEndAchievement();
		}
		else{
			endAchievement = null;
		}
		if(curMission.GetComponent<missioninfo>().daoju){
			curMission.GetComponent<missioninfo>().daoju.SetActive(false);
		}
		totalZombieNum = 0;
		if(zombieList!=null){
			Debug.Log("zombieList.Count" + zombieList.Count);
		}
		zombieList.Clear();
		nextzombie = null;
		if(gamemode ==1){
		// End tips delay the next mission by 3 s, outlasting their 2 s display.
		if(endTips){
			Invoke("NextMission",3);
		}else{
			Invoke("NextMission",0.1f);
		}
	}else{
		Invoke("NextMission",0.1f);
	}
	}
	
	void Changemode(){
	switch(currentMode){
	case Missionmode.DeathMode:deathscene();break;
	case Missionmode.FindMode:FindMode();break;
	case Missionmode.SceondMode:SecondScene();break;
		}
	}
	/// <summary>
	/// The mission's zombieNums sets both counters before the spawn chain starts.
	/// </summary>
	void deathscene(){
		totalZombieNum = curMission.GetComponent<missioninfo>().zombieNums;
		ZombieNum = totalZombieNum;
		FirstZombie();
	}
	void FindMode(){
	}
	/// <summary>
	/// The sceondScene flag alternates: at 1 it spawns inactive zombies and sets 2, so Update ends
	/// the mission on arrival; when the same mission runs again at 2 it activates them, registers
	/// them and resets 1.
	/// </summary>
	void SecondScene(){
		if(curMission.GetComponent<missioninfo>().sceondScene ==1){	//实例化需要的僵尸
			curMission.GetComponent<missioninfo>().sceondScene = 2;
			Transform points = curMission.transform.FindChild("zombies").transform;
			// Spawn points must be named zombie1 to zombieN, where N is the child count.
			for(int i=1;i<=points.childCount;i++){
				Transform point = points.FindChild("zombie"+i);
				int t = point.gameObject.GetComponent<zombieinfo>().zombietype;
				GameObject zo = (GameObject)Instantiate(zombies[t],point.position,point.rotation);
				GetOneZombie(point,zo);
				zo.GetComponent<ZombieMovement>().isActive = false;
				zo.GetComponent<ZombieDamageReceiver>().isActive = false;
				zo.SetActive(true);
				//暂时关闭头部的检测
				zo.BroadcastMessage("HeadActiveF");
				// Parenting to the point lets the activation branch find each zombie as the
				// point's first child.
				zo.transform.parent = point;
				zo.transform.position = new Vector3(zo.transform.position.x,3.731572f,zo.transform.position.z);
			}
		}else{	//改变僵尸的状态
			curMission.GetComponent<missioninfo>().sceondScene = 1;
			Transform points = curMission.transform.FindChild("zombies").transform;
			for(int i=1;i<=points.childCount;i++){
				Transform point = points.FindChild("zombie"+i);
				point = point.GetChild(0);
				zombieList.Add(point.gameObject);
				point.gameObject.GetComponent<ZombieMovement>().isActive = true;
				point.gameObject.GetComponent<ZombieDamageReceiver>().isActive = true;
				point.gameObject.BroadcastMessage("HeadActiveT");
			}
			ZombieNum = points.childCount;
		}
	}
	
	/// <summary>
	/// Spawns form a chain: each zombieinfo names the next point and delay, e.g. nexttime 2 then 4
	/// spawns zombie2 at 2 s and the third at 6 s.
	/// </summary>
	void FirstZombie(){
		Transform first = curMission.transform.FindChild("zombie1").transform;
		int t = first.gameObject.GetComponent<zombieinfo>().zombietype;
		nextzombie = first.gameObject.GetComponent<zombieinfo>().nextzombie;
		nTime = first.gameObject.GetComponent<zombieinfo>().nexttime;
		// The zombietype indexes the zombies prefab array.
		GameObject zo = (GameObject)Instantiate(zombies[t],first.position,first.rotation);
		GetOneZombie(first,zo);
		zo.SetActive(true);
		zombieList.Add(zo);
		if(nextzombie != null)
			Invoke("GenerateZombie",nTime);
	}
	
	void GenerateZombie(){
		Transform point = nextzombie;
		int t = point.gameObject.GetComponent<zombieinfo>().zombietype;
		GameObject zo = (GameObject)Instantiate(zombies[t],point.position,point.rotation);
		GetOneZombie(point,zo);
		zo.SetActive(true);
		zombieList.Add(zo);
		// The chain ends when the spawned point has no successor.
		if(nextzombie.gameObject.GetComponent<zombieinfo>().nextzombie !=  null){
			nextzombie = point.gameObject.GetComponent<zombieinfo>().nextzombie;
			nTime = point.gameObject.GetComponent<zombieinfo>().nexttime;
			Invoke("GenerateZombie",nTime);
		}else{
			CancelInvoke("GenerateZombie");
		}
	}
	
	/// <summary>
	/// Non-knife types get movement settings and the fixed floor height; an atcDis of 0 leaves the
	/// prefab's attack distance unchanged.
	/// </summary>
	void GetOneZombie(Transform trans,GameObject clo){
		if(trans.GetComponent<zombieinfo>().myStye!= Zombiestye.knife){
			clo.GetComponent<ZombieMovement>().myType = trans.GetComponent<zombieinfo>().myStye;
			clo.GetComponent<ZombieMovement>().footStep = trans.GetComponent<zombieinfo>().zombiespeed;
			clo.GetComponent<ZombieMovement>().floorY = 3.731572f;
			clo.GetComponent<ZombieMovement>().isActive = true;
			if(trans.FindChild("line"))
				clo.GetComponent<ZombieMovement>().line = trans.FindChild("line").gameObject;

			if(trans.GetComponent<zombieinfo>().atcDis !=0){
				clo.GetComponent<ZombieMovement>().attackdis = trans.GetComponent<zombieinfo>().atcDis;
			}
			
			clo.transform.position = new Vector3(clo.transform.position.x,clo.GetComponent<ZombieMovement>().floorY,clo.transform.position.z);
			if(trans.GetComponent<zombieinfo>().zAnimation){
				clo.GetComponent<ZombieMovement>().sceneAnim = trans.GetComponent<zombieinfo>().zAnimation;
			}
		}else{
			clo.transform.position = new Vector3(clo.transform.position.x,3.731572f,clo.transform.position.z);
		}
		
	}

	/// <summary>
	/// Setting playermove lets Update start checking arrival; isRun picks running over walking.
	/// </summary>
	void playertrans(){
		playermove = true;
		if(curMission.GetComponent<missioninfo>().isRun){
			playerstate.mPlayerState = PlayerState.Run;
		}else{
			playerstate.mPlayerState = PlayerState.Walk;
		}
	}
	
	public GameObject startTips;
	public GameObject tipsParent;
	public GameObject endTips;
	public GameObject endAchievement;
	
	/// <summary>
	/// Tips appear at x -50 and are destroyed after 2 s.
	/// </summary>
	void showTips(){
		startTips.transform.localPosition = new Vector3(-50,0,0);
		startTips.gameObject.SetActive(true);
		Invoke("hideTips",2);
	}
	
	void showEndTips(){
		endTips.transform.localPosition = new Vector3(-50,0,0);
		endTips.gameObject.SetActive(true);
		Invoke("hideEndTips",2);
	}
	
	/// <summary>
	/// Achievement popups are only activated here.
	/// </summary>
	void showEndAchievement(){
		endAchievement.gameObject.SetActive(true);
	}
	
	void hideTips(){
		Destroy(startTips);
	}
	
	void hideEndTips(){
		Destroy(endTips);
	}
	
	void OnGUI(){
	
	}
}
