/*
 * Drives the NGUI panels of a game with two scenes, where build index 0 is the menu and 1 is the
 * play scene. Button handlers turn panels on and off. Several routes lead to the gun panels, where
 * ShowGunLock and ShowGunData refresh the view. CGOk or LVOk then save the chosen scene and mode
 * to PlayerPrefs and load scene 1 asynchronously, and Update shows that load's progress.
 * playerstate.jinqian is loaded in Awake, spent in the buy and upgrade handlers, credited by
 * AddAchieveData, and written back to PlayerPrefs after each of those changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour {
	public GameObject achievParent;
	/// <summary>
	/// achievementUI, achieveSprite and achieveMoney are all indexed by the same achievement id:
	/// the popup prefab, the result-panel icon and the amount added to jinqian.
	/// </summary>
	public GameObject[] achievementUI;
	public GameObject[] achieveSprite;
	public int[] achieveMoney;
	public UIPanel panelMain;
	public GameObject crow1 = null;
	public GameObject crow2 = null;
	public GameObject maincollider = null;
	public UIPanel panelExit;
	public UIPanel panelCMB;
	public UIPanel panelCMT;
	public UIPanel panelStory;
	public UIPanel panelCG;
	public UIPanel panelLV;
	public UIPanel panelACH;
	public UIPanel panelSVACH;
	public UIPanel panelSVGun;
	public UIPanel panelLoading;
	public UIPanel panelPause;
	public UIPanel panelGameOver;
	public UIPanel panelSuc = null;
	/// <summary>
	/// Mode 1 saves progress under "CurrentScene" and any other value under "CurrentScene2"; CMTMan
	/// sets 1 and CMTKulou sets 2.
	/// </summary>
	public int currentMode;
	/// <summary>
	/// One-based scene number; missionMessage is read at currentScene - 1, so scene 1 uses entry 0.
	/// </summary>
	public int currentScene;
	/// <summary>
	/// Static, so it outlives scene reloads and the banner is requested only once per run of the
	/// app.
	/// </summary>
	public static bool showedbanner = false;

	//cg
	public UILabel CGmoney;
	//lv
	public UILabel LVmoney;

	//success panal
	public UILabel missionMessage1;
	public UILabel successKilled;
	public UILabel successMoney;

	//gameover pannal
	public UILabel missionMessage2;
	public UILabel gameoverKilled;
	public UILabel gameoverMoney;

	//successpanel button
	public GameObject sucBackButton;
	public GameObject sucOkButton;

	//overpanel button
	public GameObject  OverBackButton;
	public GameObject  OverOkButton;

	//success AchParent        
	public GameObject sucAchParent;

	public GameObject GameOverAchParent;

	/// <summary>
	/// One highlight object per gun, indexed by gun number minus one, as GunYellow expects.
	/// </summary>
	public GameObject[] gunYellow = new GameObject[6];
	private int AchID;

	public UILabel sucAchMoney;
	public UILabel GameOverAchMoney;

	public GameObject achieveGrid;

	//setting panel button
	public UISprite soundOn;
	public UISprite soundOff;

	public UIPanel panelSurvive;

	//loading panel
	public UISprite loading;
	public UILabel loadLabel;
	/// <summary>
	/// Shared by MainPlay, CGOk and LVOk; Update reads its progress only while isLoading is set,
	/// which each of them sets before assigning async.
	/// </summary>
	private AsyncOperation async;
	private bool isLoading = false;

	//slect gun
	public UISprite SpriteDam = null;
	public UISprite SpriteFd=null;
	public UISprite SpriteAm=null;
	public UISprite SpriteRt=null;
	public GameObject guns;
	/// <summary>
	/// selectIndex is the one-based carousel position; totalGuns is counted from the children of
	/// guns in initGuns.
	/// </summary>
	int selectIndex;
	int totalGuns;

	//LV gun
	public UISprite SpriteLVDam = null;
	public UISprite SpriteLVFd=null;
	public UISprite SpriteLVAm=null;
	public UISprite SpriteLVRt=null;
	public GameObject buttonUpgrade;
	public UILabel lvupMoney;

	public GameObject combosUI;
	public GameObject missUI;
	/// <summary>
	/// The four star tables share a layout: row = gun number minus one (0–5), column = level index
	/// 0–4. Half values are cut down when drawn, because the callers cast to int before
	/// multiplying.
	/// </summary>
	public float[,] gunDamStar = new float[,] {
		{1,1.5f,2,2.5f,3},{3.5f,4,4.5f,5,5.5f},{2,2.5f,3,3.5f,4},{2,2.5f,3,3.5f,4},{4,4.5f,5,5.5f,6},{2.5f,3,3.5f,4,4.5f}
	};
	public float[,] gunFDStar=new float[,]{
		{3,3.5f,4,4,4},{1,1.5f,2,2.5f,3},{3.5f,4,4.5f,5,5.5f},{4.5f,5,5.5f,6,6},{3,3.5f,4,4.5f,5},{5,5.5f,6,6,6}
	};
	
	public float[,] gunAmStar =new float[,]{
		{1,1.5f,2,2.5f,3},{2,2.5f,3,3.5f,4},{1.5f,2,2.5f,3,3.5f},{4,4.5f,5,5.5f,6},{2,2.5f,3,3.5f,4},{6,6,6,6,6}
	};
	
	public float[,] gunRTStar =new float[,]{
		{2,2.5f,3,3.5f,4},{1,1.5f,2,2.5f,3},{2.5f,3,3.5f,4,4.5f},{2.5f,3,3.5f,4,4.5f},{2,2.5f,3,3.5f,4.5f},{1,1.5f,2,2.5f,3}
	}; 
	/// <summary>
	/// Cost to raise a gun from level index c to c + 1, so the four columns cover the five levels
	/// in the star tables.
	/// </summary>
	public int[,] gunLupP=new int[,]{
		{100,200,500,800},{200,500,800,1000},{1000,2500,5000,8000},{2000,5000,10000,15000},{5000,10000,20000,30000},{10000,20000,30000,50000}
	};
	//missioncomplete words
	public string[] missionMessage = new string[17];
	
	/// <summary>
	/// Price by gun number minus one; guns 1 and 2 cost 0, and buy handlers exist only for guns 3
	/// to 6.
	/// </summary>
	public int[] gunPrise = new int[]{ 0 ,0,5000,15000,50000,100000};
	public GameObject[] gunBuy = new GameObject[6];

	public int currentGun = 1;
	public GameObject[]  LVgunLock = new GameObject[6];
	/// <summary>
	/// Reused for every carousel tween and cleared before each fill, so Add never meets a duplicate
	/// key.
	/// </summary>
	private Hashtable myhash=new Hashtable();

	public static UIManager self = null; 

	void Awake(){
		// -1 is Unity's SleepTimeout.NeverSleep, which keeps the screen on during play.
		Screen.sleepTimeout = -1;
		Application.targetFrameRate = 60;
		// The first instance becomes self and later ones leave it as it is; other scripts such as
		// the game flow reach this manager through self.
		if (self == null) {
			self = this;
		}

		playerstate.jinqian = PlayerPrefs.GetInt ("jinqian" , 0 );

	}

	void Start(){
		if (!showedbanner) {
			Adunion4Unity.Instance.showBannerAd (AdSize.Smart);
			showedbanner=true;
		}

		if (Application.loadedLevel == 0) {
			Adunion4Unity.Instance.showInterstitialAd ("gamestart");
		}
	}

	/// <summary>
	/// The loading bar is 776 pixels at full progress; at progress 0.5 the label reads "50%" and
	/// the bar is 388 wide.
	/// </summary>
	void Update(){
		if (isLoading) {
			loadLabel.text = ((int)( async.progress * 100 )) + "%";
			loading.width = (int)(async.progress * 776);
			Debug.Log(async.progress);
		}
		// Labels are refreshed only on every tenth frame; the success and game-over money labels
		// are written only while build index 1 is loaded.
		if( Time.frameCount%10 == 0 ){
			if( Application.loadedLevel == 1){
				successMoney.text = ""+playerstate.jinqian;

				/*gameover*/
				gameoverMoney.text = ""+playerstate.jinqian;
			}
			CGmoney.text = ""+playerstate.jinqian;
			LVmoney.text = ""+playerstate.jinqian;
		}

	}

	public void  ShowAchievementUI(int id){
		NGUITools.AddChild(achievParent, achievementUI[id]);
	}

	//Main Panel button
	void MoreGame()
	{
		Adunion4Unity.Instance.linkTo ("moregame");
	}
	
	void Rate()
	{
		Adunion4Unity.Instance.linkTo ("gamescore");
	}
	
	void ExitNo()
	{
		panelExit.gameObject.SetActive(false);
	}
	
	void ExitYes()
	{
		Adunion4Unity.Instance.closeBannerAd ();
		Adunion4Unity.Instance.destroy ();
		Application.Quit();
	}

	//show mission success panel
	public void MissionSuccess()
	{
		// State becomes Success before the panel opens, because DataCount, AddAchieveUI and
		// AddAchieveData pick the success panel's parent and labels by checking that state is not
		// GameOver. The buttons hidden here are shown again by DataCount after the rewards are
		// counted.
		Adunion4Unity.Instance.showInterstitialAd ("gamegift");
		GameManager.State=GameState.Success;
		panelSuc.gameObject.SetActive(true);
		sucBackButton.SetActive (false);
		sucOkButton.SetActive (false);
		missionMessage1.text =  missionMessage[SceneManager.self.currentScene - 1];
		successKilled.text="" + playerstate.killedzombie;
		successMoney.text=""+playerstate.jinqian;
	}	

	/// <summary>
	/// Shows one finished achievement at a time. It adds the icon, starts the count-up and waits 3
	/// seconds before the next. AddAchieveData takes about two seconds, so each count ends before
	/// the shared label is reset to "0" for the next one. With no finished achievements, the label
	/// of the current panel shows "+0". The list is cleared afterwards so the next result does not
	/// pay out again.
	/// </summary>
	IEnumerator DataCount(){
		if (SceneManager.finishAchiev.Count >0) {
			for(int i =0 ; i < SceneManager.finishAchiev.Count ; i++){
				sucAchMoney.text="0";
				AchID=(int)SceneManager.finishAchiev[i];
				
				AddAchieveUI((int)SceneManager.finishAchiev[i]);
				StartCoroutine(AddAchieveData(AchID));
				yield return new WaitForSeconds(3);
				
			}
		}else{
			if (GameManager.State != GameState.GameOver) {
				sucAchMoney.text="+0";
			}
			else {
				GameOverAchMoney.text="+0";	
			}
		}
		
		SceneManager.finishAchiev.Clear();
		
		if (GameManager.State == GameState.GameOver) {
			ShowButton(OverBackButton,OverOkButton);
		}else{
			ShowButton(sucBackButton,sucOkButton);
		}
		
	}
	
	void ShowButton(GameObject b1, GameObject b2) {
		
		b1.SetActive(true);
		b2.SetActive(true);
		
		
		
	}

	//add success achiev UI
	public void AddAchieveUI(int id){
		// Any state other than GameOver puts the icon on the success panel.
		if (GameManager.State != GameState.GameOver) {
			NGUITools.AddChild(sucAchParent, achieveSprite[id]);
		}else{
		NGUITools.AddChild(GameOverAchParent, achieveSprite[id]);
			}
	}
	
	/// <summary>
	/// Counts the label up in 19 steps of 0.05 seconds after a one-second pause, then shows the
	/// exact amount on the twentieth step. Each step adds achieveMoney / 20 - 1 with integer
	/// division. For 100 that is 4 per step, reaching +76 before the final +100. The reward is
	/// credited and saved only after the animation.
	/// </summary>
	IEnumerator AddAchieveData(int id){

		yield return new WaitForSeconds(1);
		int addMoney = 0;
		for (int i = 0; i < 20 ;i++) {
			if (i == 19) {
				if (GameManager.State != GameState.GameOver) {
					sucAchMoney.text="+"+achieveMoney[id];
				}else{
				
					GameOverAchMoney.text="+"+achieveMoney[id];
				}
		
			}else{
				addMoney += achieveMoney[id] / 20-1;
				if (GameManager.State != GameState.GameOver) {
					sucAchMoney.text="+"+addMoney;
				}else{
					GameOverAchMoney.text="+"+addMoney;
				}
				yield return new WaitForSeconds(0.05f);
			}
		}
		playerstate.jinqian += achieveMoney[id];
		PlayerPrefs.SetInt("jinqian" ,playerstate.jinqian );
	}
	
	//success and continue
	public void SucOK(){
		panelSuc.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		ShowGunLock ();
		ShowGunData ();
	}
	//success and return to menu
	public void SucBack()
	{
		// Loads the menu scene; the loading panel and isLoading are not used on this path.
		Application.LoadLevel(0);
	}

	public void GameOverOK(){
		panelGameOver.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		ShowGunLock ();
		ShowGunData ();
	}
	//gameover Pannel Button
	public void GameOver()
	{
		Adunion4Unity.Instance.showInterstitialAd ("gamegift");
		panelGameOver.gameObject.SetActive(true);
		// Uses the same one-based scene lookup as MissionSuccess.
		missionMessage2.text = missionMessage[SceneManager.self.currentScene - 1];
		gameoverKilled.text= ""+playerstate.killedzombie;
		gameoverMoney.text= ""+playerstate.jinqian;


	}
	
	//pause game
	public void GamePause()
	{
		Adunion4Unity.Instance.showInterstitialAd ("gamepause");
		panelPause.gameObject.SetActive(true);
		// The pause panel is shown before GameManager pauses; PauseResume hides it and calls Run.
		GameManager.self.Pause();
	}

	// back manu in pause pannel
	public void PauseToMain()
	{
		Application.LoadLevel(0);
		GameManager.self.Run();
	}
	//resume pause
	public void PauseResume()
	{
		panelPause.gameObject.SetActive(false);
		GameManager.self.Run();
	}
	//restar level in pause pannel
	public void PauseRestart()
	{
		Application.LoadLevel(1);
		GameManager.self.Run();
	}
	
	/// <summary>
	/// Plays the crow animation for 2 seconds while maincollider is active. The crow is then hidden
	/// and its position, scale and tween components are reset, so the next call starts from the
	/// same pose. If "firstplay" is 1 the mode panels open. Otherwise the first scene of mode 1 is
	/// saved and loaded directly.
	/// </summary>
	IEnumerator MainPlay()
	{
		crow1.SetActive(true);
		TweenPosition tp = crow1.AddComponent<TweenPosition>();
		tp.from = new Vector3(-33.74686f,-56.00937f,-74.518f);
		tp.to = new Vector3(282.5557f,124.6645f,-74.518f);
		tp.duration = 2;
		tp.delay = 0f;
		tp.style = UITweener.Style.Once;
		TweenScale ts = crow1.AddComponent<TweenScale>();
		ts.from = new Vector3(200,200,200);
		ts.to = new Vector3(100,100,100);
		ts.duration = 1;
		ts.delay = 1f;
		ts.style = UITweener.Style.Once;
		if(!GameManager.isMute){
			// The crow sound is skipped while the shared mute flag is set.
			crow1.audio.Play();
		}
		crow2.SetActive(false);
		maincollider.SetActive(true);
		yield return new WaitForSeconds(2) ;
		panelMain.gameObject.SetActive(false);
		maincollider.SetActive(false);
		crow1.SetActive(false);
		crow1.transform.localPosition = new Vector3(-33.74686f,-56.00937f,-74.518f);
		crow1.transform.localScale=new Vector3(200,200,200);
		Destroy(crow1.GetComponent<TweenPosition>());
		Destroy(crow1.GetComponent<TweenScale>());

		crow2.SetActive(true);
		
		if (PlayerPrefs.GetInt("firstplay" , 0) == 1) {
			panelCMB.gameObject.SetActive(true);
			panelCMT.gameObject.SetActive(true);
			
		}else{
			panelLoading.gameObject.SetActive(true);
			// isLoading must be true before async is assigned, so Update starts showing progress
			// as soon as the load begins.
			isLoading = true;
			currentScene = 1;
			currentMode = 1;
			PlayerPrefs.SetInt("CurrentScene", currentScene);
			PlayerPrefs.SetInt("gameMode", currentMode);
			
			async = Application.LoadLevelAsync(1);
			yield return async;

		}
		

	}

	public void MainAch()
	{
		panelMain.gameObject.SetActive(false);
		panelACH.gameObject.SetActive(true);
		panelSVACH.gameObject.SetActive(true);
		CheckAchieve();
	}

	/// <summary>
	/// Achievement keys are zero-based while grid children are one-based, so "Achievement0" sets
	/// the tick on "ItemAch1". All 30 entries are set either way, so ticks removed from prefs are
	/// cleared too.
	/// </summary>
	void CheckAchieve(){
		for (int i = 0 ; i < 30; i++){
			if (PlayerPrefs.GetInt("Achievement"+i , 0) == 1) {
				achieveGrid.transform.FindChild("ItemAch"+(i+1)).FindChild("SpriteDui").gameObject.SetActive(true);
			}else{
				achieveGrid.transform.FindChild("ItemAch"+(i+1)).FindChild("SpriteDui").gameObject.SetActive(false);			}
		}
	}

	//setting pannel Button

	public void Mute()
	{
		// Toggles a static flag that MainPlay and menuAudio read, so the change reaches other
		// scripts without a call; the two sprites show the new state.
		GameManager.isMute = !GameManager.isMute;
		if(GameManager.isMute){
			
			soundOn.gameObject.SetActive(false);
			soundOff.gameObject.SetActive(true);

		}else{
		
			soundOn.gameObject.SetActive(true);
			soundOff.gameObject.SetActive(false);
		}
	}
	
	public void Quit()
	{
		panelExit.gameObject.SetActive(true);
		Adunion4Unity.Instance.showInterstitialAd ("gameexit");
	}

	public void AchOk()
	{
		panelMain.gameObject.SetActive(true);
		panelACH.gameObject.SetActive(false);
		panelSVACH.gameObject.SetActive(false);
	}

	public void AchBack()
	{
		panelMain.gameObject.SetActive(true);
		panelACH.gameObject.SetActive(false);
		panelSVACH.gameObject.SetActive(false);
	}

	public void CMBBack()
	{
		panelMain.gameObject.SetActive(true);
		panelCMB.gameObject.SetActive(false);
		panelCMT.gameObject.SetActive(false);
	}

	public void StoryX()
	{
		panelStory.gameObject.SetActive(false);
	}
	public void SurviveX()
	{
		panelSurvive.gameObject.SetActive(false);
		
	}

	public void CMTMan()
	{
		currentMode = 1;
		panelStory.gameObject.SetActive(true);
		
	}
	
	public void CMTKulou()
	{
		// Mode 2 opens only when "game2ModeLock" is 1; otherwise the tap does nothing and
		// currentMode keeps its value.
		if (PlayerPrefs.GetInt ("game2ModeLock", 0) == 1) {
			currentMode = 2;
			panelSurvive.gameObject.SetActive(true);
		}
	}
	
	public void NewStory()
	{
		panelStory.gameObject.SetActive(false);
		panelCMB.gameObject.SetActive(false);
		panelCMT.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		ShowGunLock ();
		// Only the field is reset here; the scene number reaches PlayerPrefs when CGOk or LVOk
		// saves it.
		currentScene = 1;
		ShowGunData ();
	}

	public void NewServive()
	{
		panelSurvive.gameObject.SetActive(false);
		panelCMB.gameObject.SetActive(false);
		panelCMT.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		ShowGunLock ();
		currentScene = 1;
		ShowGunData ();
	}
	
	public void StoryContinue()
	{
		panelStory.gameObject.SetActive(false);
		panelCMB.gameObject.SetActive(false);
		panelCMT.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		ShowGunLock ();
		// A saved scene above 17 (past the last mission message) starts again at 1.
		if (PlayerPrefs.GetInt("CurrentScene", 1) > 17) {
			currentScene = 1;
		}else
		currentScene = PlayerPrefs.GetInt("CurrentScene", 1);
		
	
		ShowGunData ();
	}

	public void ServiveContinue()
	{
		panelSurvive.gameObject.SetActive(false);
		panelCMB.gameObject.SetActive(false);
		panelCMT.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		ShowGunLock ();
		if (PlayerPrefs.GetInt("CurrentScene2", 1) > 17) {
			currentScene = 1;
		}else
			currentScene = PlayerPrefs.GetInt("CurrentScene2", 1);
		ShowGunData ();
	}

	public void ShowGunLock(){
		// Gun n is owned when "lock"+n is 1. Buy buttons are only hidden here, never shown again.
		for (int i = 0; i < 6 ; i ++) {
			if(PlayerPrefs.GetInt("lock"+(i+1) , 0) == 1){
				gunBuy[i].SetActive(false);
			}
		}

	}

	public void BuyGun3(){
	
		// Nothing happens if the gun is already owned. Otherwise the price is taken and both keys
		// are saved before the buy buttons refresh. With too little jinqian only a log line is
		// written.
		if(PlayerPrefs.GetInt("lock3" , 0) == 0){
			if(playerstate.jinqian >= gunPrise[2]){
				playerstate.jinqian -= gunPrise[2];
				PlayerPrefs.SetInt("jinqian" , playerstate.jinqian);
				PlayerPrefs.SetInt("lock3" ,1);
				ShowGunLock();
			}else{
				Debug.Log("nomoney");
			}
		}
	}

	public void BuyGun4(){
		if(PlayerPrefs.GetInt("lock4" , 0) == 0){
			if(playerstate.jinqian >= gunPrise[3]){
				playerstate.jinqian -= gunPrise[3];
				PlayerPrefs.SetInt("jinqian" , playerstate.jinqian);
				PlayerPrefs.SetInt("lock4" ,1);
				ShowGunLock();
			}else{
				Debug.Log("nomoney");
			}
		}
	}

	public void BuyGun5(){
		if(PlayerPrefs.GetInt("lock5" , 0) == 0){
			if(playerstate.jinqian >= gunPrise[4]){
				playerstate.jinqian -= gunPrise[4];
				PlayerPrefs.SetInt("jinqian" , playerstate.jinqian);
				PlayerPrefs.SetInt("lock5" ,1);
				ShowGunLock();
			}else{
				Debug.Log("nomoney");
			}
		}
	}

	public void BuyGun6(){
		if(PlayerPrefs.GetInt("lock6" , 0) == 0){
			if(playerstate.jinqian >= gunPrise[5]){
				playerstate.jinqian -= gunPrise[5];
				PlayerPrefs.SetInt("jinqian" , playerstate.jinqian);
				PlayerPrefs.SetInt("lock6" ,1);
				ShowGunLock();
			}else{
				Debug.Log("nomoney");
			}
		}
	}
	
	
	//CG Pannel Button
	IEnumerator CGOk()
	{
		// In the play scene, a game over reloads scene 1, and any other state resumes and moves on
		// through SceneManager. In the menu, the scene is saved under the key for currentMode,
		// along with gameMode, before scene 1 is loaded.
		if (Application.loadedLevel == 1) {
			if(GameManager.State==GameState.GameOver){
				async = Application.LoadLevelAsync(1);
				yield return async;
				panelCG.gameObject.SetActive(false);
				panelSVGun.gameObject.SetActive(false);

			}else{
				GameManager.self.Run();
				SceneManager.self.Nextscene();
				panelCG.gameObject.SetActive(false);
				panelSVGun.gameObject.SetActive(false);
			}

		}else{
			
			panelLoading.gameObject.SetActive(true);
			panelCG.gameObject.SetActive(false);
			panelSVGun.gameObject.SetActive(false);
			isLoading = true;
			if(currentMode == 1){
				PlayerPrefs.SetInt("CurrentScene", currentScene);
			}else {
				PlayerPrefs.SetInt("CurrentScene2", currentScene);
			}
			PlayerPrefs.SetInt("gameMode", currentMode);
			
			async = Application.LoadLevelAsync(1);
			yield return async;
		}


	}
	
	public void CGBack()
	{
		// In the play scene this button does nothing.
		if(Application.loadedLevel == 0){
			panelCMB.gameObject.SetActive(true);
			panelCMT.gameObject.SetActive(true);
			panelCG.gameObject.SetActive(false);
			panelSVGun.gameObject.SetActive(false);
		}
	}

	public void CGUpGrade()
	{
		panelCG.gameObject.SetActive(false);
		panelLV.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(false);
		initGuns ();
	}

	public void GunYellow(int selected ){
		// selected is zero-based, and every highlight other than that one is turned off.
		for(int i = 0 ; i < 6 ; i ++){
			if(i == selected){
				gunYellow[i].SetActive(true);
			}else{
				gunYellow[i].SetActive(false);
			}
		}
	}


	public void Gun1(){
		// The gun number is one-based, so its highlight index is one less.
		currentGun = 1; GunYellow(currentGun-1); ShowGunData ();

	}
	
	public void Gun2(){
		currentGun = 2;GunYellow(currentGun-1); ShowGunData ();

	}
	
	public void Gun3(){
		currentGun = 3;GunYellow(currentGun-1); ShowGunData ();

	}
	
	public void Gun4(){
		currentGun = 4;GunYellow(currentGun-1); ShowGunData ();

	}
	
	public void Gun5(){
		currentGun = 5;GunYellow(currentGun-1); ShowGunData ();

	}
	
	public void Gun6(){
		currentGun = 6;GunYellow(currentGun-1); ShowGunData ();

	}

	public void ShowGunData(){
		// The saved level is one-based with a default of 1, so a gun never upgraded reads column
		// 0. Each star counts 22 pixels: a value of 2.5 is cast to 2, giving width 44.
		int currentLevel = PlayerPrefs.GetInt ("gun" + (currentGun-1) + "level" , 1) - 1;
		SpriteDam.width = 22 * (int)gunDamStar[currentGun-1,currentLevel];
		SpriteFd.width = 22 * (int)gunFDStar[currentGun-1,currentLevel];
		SpriteAm.width = 22 * (int)gunAmStar[currentGun-1,currentLevel];
		SpriteRt.width = 22 * (int)gunRTStar[currentGun-1,currentLevel];
	}
	
	IEnumerator LVOk()
	{
		// Same flow as CGOk, but only the upgrade panel is closed.
		if (Application.loadedLevel == 1) {
			if(GameManager.State==GameState.GameOver){
				async = Application.LoadLevelAsync(1);
				yield return async;
				panelLV.gameObject.SetActive(false);
			}else{
				GameManager.self.Run();
				SceneManager.self.Nextscene();
				panelLV.gameObject.SetActive(false);
			}
			
		}else{
			
			panelLoading.gameObject.SetActive(true);
			panelLV.gameObject.SetActive(false);
			isLoading = true;
			
			if(currentMode == 1){
				PlayerPrefs.SetInt("CurrentScene", currentScene);
			}else {
				PlayerPrefs.SetInt("CurrentScene2", currentScene);
			}
			PlayerPrefs.SetInt("gameMode", currentMode);
			
			async = Application.LoadLevelAsync(1);
			yield return async;
		}
		
	}
	
	public void LVBack()
	{
		panelLV.gameObject.SetActive(false);
		panelCG.gameObject.SetActive(true);
		panelSVGun.gameObject.SetActive(true);
		
	}

	void initGuns()
	{
		// selectIndex is one-based, matching currentGun.
		selectIndex = currentGun;
		// tweenGun reads the child count itself, so it can run before totalGuns is set below.
		tweenGun ();

		totalGuns = guns.transform.childCount;

		for(int i = 0 ; i < totalGuns ; i ++){
			GameObject gun = guns.transform.FindChild("gun"+(i+1)).gameObject;
			// Guns sit 600 units apart in the carousel, which is the spacing tweenGun moves by.
			gun.transform.localPosition = new Vector3(600 * i,0,0);
			// The first two guns count as owned when their lock key is missing (default 1), the
			// rest as not owned (default 0); the lock overlay shows for guns not owned.
			if(i < 2){
				if(PlayerPrefs.GetInt("lock" + (i+1) ,1) == 0 ){
					LVgunLock[i].SetActive(true);
				}else{
					LVgunLock[i].SetActive(false);
				}
			}else{
				if(PlayerPrefs.GetInt("lock" + (i+1) ,0) == 0 ){
					LVgunLock[i].SetActive(true);
				}else{
					LVgunLock[i].SetActive(false);
				}
			}
		}

	}

	public void nextCar(){
		// Keeps selectIndex within 1..totalGuns, so the carousel cannot move past either end.
		if(selectIndex < totalGuns){
			
			selectIndex ++ ;

			tweenGun ();
		}
		
	}
	
	public void prevCar(){

		if(selectIndex > 1){
			selectIndex -- ;
			tweenGun ();
		}
	}
	
	public void tweenGun(){
		int totalgun = guns.transform.childCount;
		
		if(selectIndex > totalgun){
			selectIndex = totalgun;
		}

		// currentGun follows the carousel, so the upgrade code and ShowLVGunData act on the gun in
		// view.
		currentGun = selectIndex;
		ShowLVGunData ();
		myhash.Clear ();

		// Moving the parent to (1 - selectIndex) * 600 brings the chosen gun to the centre: for
		// gun 3, x = -1200 cancels its local position of 1200.
		myhash.Add("x" , (1 - selectIndex) * 600);
		myhash.Add("time" , 0.5f);
		iTween.moveTo (guns, myhash);
	}

	public void ShowLVGunData(){
		int gunLevel = PlayerPrefs.GetInt("gun" + (currentGun -1 ) + "level", 1 ) - 1;
		// At level index 4 (stored level 5) the upgrade button is hidden and no price is read,
		// because gunLupP has only four columns.
		if (gunLevel >= 4) {
			buttonUpgrade.SetActive(false);
		}else{
		buttonUpgrade.SetActive(true);

		lvupMoney.text = "$"+ gunLupP[currentGun-1,gunLevel];
		}

		// selectIndex and currentGun are equal here, because tweenGun sets one from the other
		// before calling.
		SpriteLVDam.width = 22 * (int)gunDamStar[selectIndex-1,gunLevel];
		SpriteLVFd.width = 22 * (int)gunFDStar[selectIndex-1,gunLevel];
		SpriteLVAm.width = 22 * (int)gunAmStar[selectIndex-1,gunLevel];
		SpriteLVRt.width = 22 * (int)gunRTStar[selectIndex-1,gunLevel];
	}

	public void UpGrade(){
		// Upgrading needs the gun to be owned, checked through its lock key; as in initGuns, the
		// first two guns are owned when their key is missing.
		if (PlayerPrefs.GetInt("lock" + selectIndex , selectIndex < 3 ? 1 : 0) == 0) {
			Debug.Log("lock" + selectIndex);
			return;
		}
		
		// The stored level is one-based, so saving gunLevel + 2 writes the next level: stored 1
		// gives index 0, costs gunLupP[g,0], and saves 2.
		int gunLevel = PlayerPrefs.GetInt ("gun" + ( currentGun - 1 ) + "level", 1) - 1;
		Debug.Log("gun"+currentGun+"level"+(gunLevel + 1));
	
		if (playerstate.jinqian >= gunLupP[currentGun-1,gunLevel]) {
			playerstate.jinqian -= gunLupP[currentGun-1,gunLevel];
			PlayerPrefs.SetInt("jinqian" , playerstate.jinqian);
			PlayerPrefs.SetInt ("gun" + ( currentGun - 1 ) + "level", gunLevel + 2);
			ShowLVGunData ();
		}
	}

	public void showcombos(  ){
		// The popup is parented to PanelTips, found by its full hierarchy path, and shows the
		// current combo count.
		GameObject o =  NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), combosUI);
		o.transform.localPosition = new Vector3(565.2599f,565.2599f , 0);

		o.transform.FindChild("Labelcombo").GetComponent<UILabel>().text = ""+playerstate.combos;
	}

	//miss 
	public void ShowMiss(){
		NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), missUI);
		// A miss resets both combo counters on playerstate.
		playerstate.combos = 0;
		playerstate.comboheadshot = 0;
	}


	/// <summary>
	/// Runs from the component's context menu in the Unity editor and deletes all PlayerPrefs keys,
	/// including jinqian, locks, levels and saved scenes.
	/// </summary>
	[ContextMenu("DeleteData")]
	void DeleteData(){
		PlayerPrefs.DeleteAll();
	}


}
