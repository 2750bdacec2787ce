using UnityEngine;

/// <summary>
/// The player's state on the Player object: coins, health and the counts that the panels and
/// achievements read, all static so that other scripts reach them directly.
/// </summary>
public class playerstate : MonoBehaviour {

	public static int jinqian;
	public static int health = 100;
	public static int bombleft;
	public static int getbomb;
	public static int getpyxides;
	public static int killedzombie;
	public static int killedTotal;
	public static int killedNurse;
	public static int killedPatient;
	public static int killedDoctor;
	public static int killedFat;
	public static int headshot;
	public static int comboheadshot;
	public static int combos;
	public static int bombkilled;
	public static float lastHeadshotTime;
	public static PlayerState mPlayerState;
	public static playerstate self;

	void Awake () {
		self = this;
	}

	// Once a scene: the counts that the achievements add up over play stay.
	public void DataReset () {
		health = 100;
		killedzombie = 0;
		combos = 0;
		comboheadshot = 0;
	}

	public void AddNurse () {
		killedNurse++;
	}

	public void AddPatient () {
		killedPatient++;
	}

	public void AddDoctor () {
		killedDoctor++;
	}

	public void AddFat () {
		killedFat++;
	}

	// From ZombieAttack ([damage, false]) and from a thrown knife ([20, true, position]).
	void ApplyDamage (object[] arr) {
		if(GameManager.State != GameState.Run) return;
		health -= (int)arr[0];
		if(health <= 0){
			health = 0;
			GameManager.self.GameOver(1);
		}
	}
}
