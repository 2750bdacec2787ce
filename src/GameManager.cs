/*
 * Keeps the game-wide pause/run/game-over state, the background music and one-shot sound effects,
 * and the persisted achievement unlocks. Other scripts reach it through the static self and the
 * static State, isMute and playerdead fields; SceneManager and UIManager are called back for the
 * current scene number, achievement display and the game-over screen. Music follows the scene
 * number and mute flag, polled from Update, so Start must have found the player's AudioListener
 * and this object's AudioSource first.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {
	
	public static GameManager self;
	public static int State;
	
	public AudioClip backMusic1;
	public AudioClip backMusic2;
	public AudioClip backMusic3;
	public AudioClip bigDoorOpen;
	public AudioClip smallDoorOpen;
	public AudioClip doorShake;
	public AudioClip windowBroken;
	public AudioSource backMC;
	
	public int[] achievementReward;
	public string[] achievementInfo;
	private string[] achievementName = new string[30]; 
	
	public GameObject player;
	private AudioListener gameListener;
	public float gameVolume=1f;
	public static bool  isMute;
	public static bool  playerdead;
	
	// Use this for initialization
	void Awake () {
		// Only the first instance claims self here; Start later reassigns it unconditionally, so
		// the instance whose Start runs last is the one others see.
		if(self == null){
			self = this;
		}
		
		// Each call stops physics collisions between the two numbered layers (or within one layer
		// when both match); all thirteen pairs apply to the whole physics scene.
		Physics.IgnoreLayerCollision(9, 9);
		Physics.IgnoreLayerCollision(9, 11);
		Physics.IgnoreLayerCollision(9, 15);
		Physics.IgnoreLayerCollision(11, 11);
		Physics.IgnoreLayerCollision(11, 13);
		Physics.IgnoreLayerCollision(9, 13);
		Physics.IgnoreLayerCollision(13, 13);
		Physics.IgnoreLayerCollision(14, 13);
		Physics.IgnoreLayerCollision(14, 11);
		Physics.IgnoreLayerCollision(15, 11);
		Physics.IgnoreLayerCollision(13, 11);
		Physics.IgnoreLayerCollision(9, 14);
		Physics.IgnoreLayerCollision(15, 13);
	}
	
	/// <summary>
	/// Resets to running with a live player; the player object must carry an AudioListener because
	/// Update dereferences it without a null check.
	/// </summary>
	void Start () {//游戏开始状态
		State = GameState.Run;
		self = this;
		playerdead = false;
		gameListener = player.GetComponent<AudioListener>();
		backMC = this.gameObject.GetComponent<AudioSource>();
	}
	
	void Update () {
		
		// Polled on every tenth frame only, so a mute toggle takes effect within ten frames.
		if(Time.frameCount % 10 == 0){
			if(isMute){
				if(gameListener.enabled){
					gameListener.enabled =false;
					StopBackMusic();
					// Clearing the clip makes the PlayBackMusic comparison fail after unmuting, so
					// the chosen track starts again instead of staying stopped.
					backMC.clip = null;
				}
			}else{
				if(!gameListener.enabled){
					gameListener.enabled=true;
				}
				// Scene 1 uses the first track, scenes above 15 the third, everything else the
				// second; for example scene 16 plays backMusic3 and scene 15 plays backMusic2.
				if(SceneManager.self.currentScene==1){
					PlayBackMusic1();
				}else if(SceneManager.self.currentScene > 15){
					PlayBackMusic3();
				}else{
					PlayBackMusic2();
				}
			}
		}
	}
	
	/// <summary>
	/// 游戏暂停状态
	/// </summary>
	public void Pause(){
		Time.timeScale = 0;
		State = GameState.Pause;
	}
	
	/// <summary>
	/// 游戏运行
	/// </summary>
	public void Run(){
		Time.timeScale = 1;
		State = GameState.Run;
	}
	
	/// <summary>
	/// Marks the player dead at once, so SceneManager.Update stops driving missions, and shows the
	/// game-over UI only after t seconds.
	/// </summary>
	public void GameOver(float t){
		State = GameState.GameOver;
		playerdead = true;
		Invoke("ShowGameOver",t);
	}
	void ShowGameOver(){
	UIManager.self.GameOver();
	UIManager.self.StartCoroutine("DataCount");
	}
	/// <summary>
	/// Reassigns and restarts only when another clip is loaded, so the repeated calls from Update
	/// keep the current loop playing instead of restarting it every ten frames.
	/// </summary>
	public void PlayBackMusic1(){
		if(backMC.clip != backMusic1){
			backMC.loop = true;
			backMC.volume = gameVolume;
			backMC.clip = backMusic1;
			backMC.Play();
		}
	}
	
	public void PlayBackMusic2(){
		if(backMC.clip != backMusic2){
			backMC.loop = true;
			backMC.volume = gameVolume;
			backMC.clip = backMusic2;
			backMC.Play();
		}
	}
	
	public void PlayBackMusic3(){
		if(backMC.clip != backMusic3){
			backMC.loop = true;
			backMC.volume = gameVolume;
			backMC.clip = backMusic3;
			backMC.Play();
		}
	}
	/// <summary>
	/// Pause keeps the playback position, while StopBackMusic resets it; both do nothing when the
	/// source is silent.
	/// </summary>
	public void PauseBackMusic(){
		if(backMC.isPlaying){
			backMC.Pause();
		}
	}
	public void StopBackMusic(){
		if(backMC.isPlaying){
			backMC.Stop();
		}
	}
	
	/// <summary>
	/// 开小门的声音
	/// </summary>
	public void PlaySmallDoorOpen(){
		// One-shot effects go through the music source, so they take its volume and play over the
		// looping track without replacing its clip.
		backMC.PlayOneShot(smallDoorOpen);
	}
	/// <summary>
	/// 开大门的声音
	/// </summary>
	public void PlayBigDoorOpen(){
		backMC.PlayOneShot(bigDoorOpen);
	}
	
	public void PlayDoorShake()
	{
		backMC.PlayOneShot(doorShake);
	}
	
	public void PlayWinBroken()
	{
		backMC.PlayOneShot(windowBroken);
	}
	
	/// <summary>
	/// Takes any int; GameState holds the values 0 to 3 that Update in SceneManager compares
	/// against.
	/// </summary>
	public void SetState(int state){
		State = state;
	}
	/// <summary>
	/// Each check unlocks at most once ever because the PlayerPrefs flag is set to 1 before
	/// reporting; several tiers can fire in one call, e.g. a first call with comboheadshot at 5
	/// unlocks ids 2, 6 and 10 in that order.
	/// </summary>
	public void CheckAchievement(){
		if(PlayerPrefs.GetInt("Achievement1",0)==0&&playerstate.killedzombie>=1){
			PlayerPrefs.SetInt("Achievement1",1);
			AddAchievementId(1);
		}
		if(PlayerPrefs.GetInt("Achievement2",0)==0&&playerstate.comboheadshot>=2){
			PlayerPrefs.SetInt("Achievement2",1);
			AddAchievementId(2);
		}
		if(PlayerPrefs.GetInt("Achievement3",0)==0&&playerstate.killedPatient>=5){
			PlayerPrefs.SetInt("Achievement3",1);
			AddAchievementId(3);
		}
		if(PlayerPrefs.GetInt("Achievement4",0)==0&&playerstate.killedFat>=5){
			PlayerPrefs.SetInt("Achievement4",1);
			AddAchievementId(4);
		}
		if(PlayerPrefs.GetInt("Achievement5",0)==0&&playerstate.killedNurse>=5){
			PlayerPrefs.SetInt("Achievement5",1);
			AddAchievementId(5);
		}
		if(PlayerPrefs.GetInt("Achievement6",0)==0&&playerstate.comboheadshot>=3){
			PlayerPrefs.SetInt("Achievement6",1);
			AddAchievementId(6);
		}
		if(PlayerPrefs.GetInt("Achievement9",0)==0&&playerstate.killedDoctor>=10){
			PlayerPrefs.SetInt("Achievement9",1);
			AddAchievementId(9);
		}
		if(PlayerPrefs.GetInt("Achievement10",0)==0&&playerstate.comboheadshot>=5){
			PlayerPrefs.SetInt("Achievement10",1);
			AddAchievementId(10);
		}
		if(PlayerPrefs.GetInt("Achievement11",0)==0&&playerstate.bombkilled>=5){
			PlayerPrefs.SetInt("Achievement11",1);
			AddAchievementId(11);
		}
		if(PlayerPrefs.GetInt("Achievement13",0)==0&&playerstate.getbomb>=10){
			PlayerPrefs.SetInt("Achievement13",1);
			AddAchievementId(13);
		}
		if(PlayerPrefs.GetInt("Achievement14",0)==0&&playerstate.getpyxides>=5){
			PlayerPrefs.SetInt("Achievement14",1);
			AddAchievementId(14);
		}
		if(PlayerPrefs.GetInt("Achievement16",0)==0&&playerstate.headshot>=10){
			PlayerPrefs.SetInt("Achievement16",1);
			AddAchievementId(16);
		}
		if(PlayerPrefs.GetInt("Achievement17",0)==0&&playerstate.comboheadshot>=10){
			PlayerPrefs.SetInt("Achievement17",1);
			AddAchievementId(17);
		}
		if(PlayerPrefs.GetInt("Achievement18",0)==0&&playerstate.killedFat>=20){
			PlayerPrefs.SetInt("Achievement18",1);
			AddAchievementId(18);
		}
		if(PlayerPrefs.GetInt("Achievement19",0)==0&&playerstate.killedNurse>=20){
			PlayerPrefs.SetInt("Achievement19",1);
			AddAchievementId(19);
		}
		if(PlayerPrefs.GetInt("Achievement22",0)==0&&playerstate.killedzombie>=30){
			PlayerPrefs.SetInt("Achievement22",1);
			AddAchievementId(22);
		}
		if(PlayerPrefs.GetInt("Achievement25",0)==0&&playerstate.killedzombie>=50){
			PlayerPrefs.SetInt("Achievement25",1);
			AddAchievementId(25);
		}
		if(PlayerPrefs.GetInt("Achievement27",0)==0&&playerstate.bombkilled>=20){
			PlayerPrefs.SetInt("Achievement27",1);
			AddAchievementId(27);
		}
		if(PlayerPrefs.GetInt("Achievement28",0)==0&&playerstate.killedTotal>=200){
			PlayerPrefs.SetInt("Achievement28",1);
			AddAchievementId(28);
		}
		if(PlayerPrefs.GetInt("Achievement29",0)==0&&playerstate.killedTotal>=400){
			PlayerPrefs.SetInt("Achievement29",1);
			AddAchievementId(29);
		}
	}
	/// <summary>
	/// Pops the achievement UI and records the id in SceneManager.finishAchiev, which exists only
	/// after SceneManager.Start has created it.
	/// </summary>
	void AddAchievementId(int id){
		Debug.Log(id+1);
	    UIManager.self.ShowAchievementUI(id);
		SceneManager.finishAchiev.Add(id);
	}
}

/// <summary>
/// Plain static ints compared against GameManager.State; Run has no initializer and so is 0, making
/// the states 0, 1, 2 and 3.
/// </summary>
public class GameState{
	
	public static int  Run;//游戏进行状态
	public static int  Pause=1;//游戏暂停状态
	public static int  GameOver=2;//游戏结束状态
	public static int  Success=3;//游戏胜利状态
}
