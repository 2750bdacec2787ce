/*
 * Health and death handling for one zombie. ApplyDamage subtracts damage and either kills the
 * zombie or starts a short hurt stagger; HeadShotDead kills outright and updates headshot combos;
 * LegShot turns a standing zombie into a crawler. Every kill runs SetDead, which updates
 * playerstate counters, the zombie count and the mission end, and then Detonate. Detonate shuts
 * off the sibling ZombieMovement, ZombieAttack and CharacterController, plays a death clip, and
 * schedules blood at 1.5 s and removal at 2 s. ZombieMovement, ZombieAttack and throwknife read
 * isDead before acting.
 */
using UnityEngine;
using System.Collections;

 
public class ZombieDamageReceiver : MonoBehaviour {
	
	
	public float hitPoints = 100;
	
	[HideInInspector]
	GameObject playerObject;
	
	public bool isActive = true;
	private BoxCollider[] headCollider;
	
	public int zombieID;
	public AudioClip deathSound;
	public AudioClip headshotsound;
	
	public GameObject[] pickups=new GameObject[3];
	
	/// <summary>
	/// This is 1 for hits whose flag is true and 2 otherwise; SetDead counts 2 as a bomb kill, and
	/// Detonate delays list removal for it.
	/// </summary>
	public int damageSource;
	public ZombieState myState;
	
	public bool islittlezombie;
	public bool iscrawling = false;
	public string deadname;
	Animation zombieAnim;
	
	
    public bool isDead = false;
    float xueliang;
	
	public int leghealth = 8;
	
	public UILabel addscores;
	 
	public GameObject headshotted;
	
	public GameObject particles;
	public GameObject deadparticles;
	public GameObject headparticles;
	
	// Use this for initialization
	void Start () {
		
		isDead = false;
		zombieAnim = gameObject.GetComponentInChildren<Animation>();
		
		if(!playerObject){
			playerObject = GameObject.FindWithTag("Player");
		}
		
	}
	
	void Update(){
	}
	
	//is called when the player is fighting this zombie
	
	void ApplyDamage(object[] Arr) {
		
		
		// Arr must hold a boxed int damage, a bool source flag, and a Vector3 or null hit point; a
		// shorter array or a non-int damage throws.
		if(!isActive || isDead) return;
		
		if(hitPoints <= 0) return;
		
		if((bool)Arr[1]){
			damageSource = 1;
		}else{
			damageSource = 2;
		}
		int damage = (int)Arr[0];
		
		hitPoints -= damage;
		if(hitPoints<=0){
			
			// This goes to this object and its children before SetDead, so a headshot component
			// here sets its own isdead flag.
			gameObject.BroadcastMessage("changedead");
			SetDead();
			
		}else if(gameObject.name != "Zombie4(Clone)" && gameObject.name != "Zombie6(Clone)"){
		
			// Objects named Zombie4(Clone) or Zombie6(Clone) take damage without this stagger.
			StartCoroutine(DoHurt());
			
		}
		
		
		if(Arr[2]!=null){
			
			Vector3 hitp = (Vector3)Arr[2];
			for (int i = 0; i < 3; i++) {
				Instantiate(particles,hitp,Random.rotation);
				
			}
		}
		
		playerstate.comboheadshot = 0;
	}
	
	/// <summary>
	/// Pauses ZombieMovement for 0.8 s with a hit or idle clip, then resumes walking or crawling;
	/// the second isDead check covers a kill during the wait.
	/// </summary>
	IEnumerator DoHurt(){
		 
		myState = ZombieState.hurt;
		
		
		if(!isDead){
			
			if(!iscrawling){
				 
				if(zombieAnim.GetClip("hitted")){
					zombieAnim.CrossFade("hitted");
				}else{
					zombieAnim.CrossFade("idle");
				}
				
			}else{
				zombieAnim.CrossFade("idlecrawl");
			}
			
			if(gameObject.GetComponent<ZombieMovement>()){
				gameObject.GetComponent<ZombieMovement>().move = false;
				gameObject.GetComponent<ZombieMovement>().isActive = false;
			}
			
			yield return new WaitForSeconds(0.8f);
			if(!isDead){
				if(gameObject.GetComponent<ZombieMovement>()){
					gameObject.GetComponent<ZombieMovement>().move = true;
					myState = ZombieState.move;
					
					gameObject.GetComponent<ZombieMovement>().isActive = true;
					
					if(!iscrawling){
						zombieAnim.CrossFade("walk");
					}else{
						zombieAnim.CrossFade("crawl");
					}
					
				}
			}
			
		}
		
	}
	
	
	
	//called when the player shoot this zombie's head
	
	void HeadShotDead (Vector3 hitp) {
		// Inactive or already dead zombies are ignored, so a corpse never adds to the headshot
		// tally.
		if(!isActive) return;
		
		if(!isDead) {	//if zombie is still alive
			

			Instantiate(headparticles,hitp,headparticles.transform.rotation);
			
			ParticleSystem ps = gameObject.GetComponentInChildren<ParticleSystem>();
			if(ps == null){
				Debug.Log("noemitter");
			}else{
				ps.Play();
			}
			
			GameObject go = NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), headshotted);
			
			go.transform.localPosition = new Vector3(-47.54f,69.7f,0);
			playerstate.headshot++;
			// Headshots less than 2 s apart extend the combo: hits at 10 s and 11.5 s give 2, and
			// a third at 14 s resets it to 1.
			if(Time.time - playerstate.lastHeadshotTime < 2){
				playerstate.comboheadshot ++;
			}else{
				playerstate.comboheadshot = 1;
			}
			playerstate.lastHeadshotTime = Time.time;
			
			if(headshotsound && !GameManager.isMute){
				audio.clip = headshotsound;
				audio.volume = 1f;
				audio.pitch = 1f;
				audio.Play();
			}
			
			// damageSource is not set here, so SetDead sees the value left by the last
			// ApplyDamage, or 0 if there was none.
			SetDead();
			
		}
		
	}
	
	//called when the player is shooting this zombie's leg
	IEnumerator LegShot (object[] Arr) {
		Debug.Log("legshot");
		// Only the first leg shot on a standing, living, active zombie acts, and it needs a
		// ZombieMovement component.
		if(!iscrawling && !isDead && isActive){
				iscrawling = true;
				zombieAnim.CrossFade("fall");
				deadname = "falldead";
				gameObject.GetComponent<ZombieMovement>().move = false;
				gameObject.GetComponent<ZombieMovement>().isActive = false;
				yield return new WaitForSeconds(1.1f);
				if(!isDead){
					gameObject.GetComponent<ZombieMovement>().move = true;
					gameObject.GetComponent<ZombieMovement>().isActive = true;
					// The crawler now attacks from further away: the default 3 becomes 4.
					gameObject.GetComponent<ZombieMovement>().attackdis ++;
					zombieAnim.Stop();
					zombieAnim.CrossFade("crawl");
				}
		}
	}
	
	void SetDead () { 
		
		isDead = true;
		
		myState = ZombieState.dead;
		
		
		playerstate.combos++;
		playerstate.killedTotal ++;
		playerstate.killedzombie++;
		
		if(damageSource == 2){
			playerstate.bombkilled ++;
		}
		
		
		// IDs 1 to 4 each add to one kill tally; any other ID adds none.
		switch(zombieID){
			
			case 1:
			playerstate.self.AddNurse();
			break;
			
			case 2:
			playerstate.self.AddPatient();
			break;
			
			case 3:
			playerstate.self.AddDoctor();
			break;
			
			case 4:
			playerstate.self.AddFat();
			break;
		}
		
		
		GameManager.self.CheckAchievement();
		 
		//update zombie number

		SceneManager.ZombieNum --;
		// Only the kill that brings the count to exactly 0 can end the mission, and only in
		// DeathMode or SceondMode.
		if(SceneManager.ZombieNum == 0){
			
			if(SceneManager.currentMode == Missionmode.DeathMode || SceneManager.currentMode == Missionmode.SceondMode){
				
				GameObject.Find("SceneManager").SendMessage("MissionEnd", SendMessageOptions.DontRequireReceiver);
			}
			
		}
		
		Detonate();
		
		UIManager.self.showcombos();
	}
	
	
	void Detonate () {
		
		
		if(gameObject.GetComponent<ZombieMovement>()){
			gameObject.GetComponent<ZombieMovement>().isActive = false;
			gameObject.GetComponent<ZombieMovement>().enabled = false;
		}
		
		if(gameObject.GetComponent<ZombieAttack>()){
			gameObject.GetComponent<ZombieAttack>().isActive = false;
			gameObject.GetComponent<ZombieAttack>().enabled = false;
		}
		
		if(gameObject.GetComponent<CharacterController>()){
			gameObject.GetComponent<CharacterController>().enabled = false;
		}
		 
		float oldy = gameObject.transform.position.y;
		gameObject.transform.position = new Vector3(gameObject.transform.position.x,oldy,gameObject.transform.position.z);
		zombieAnim.Stop();
		
		if(iscrawling){
			deadname = "falldead";
			zombieAnim.CrossFade(deadname);
		}else{
			deadname = "die1";
			
			// A roll of 0 plays die1; a roll of 1 plays die2 when that clip exists and die1
			// otherwise.
			int i = Random.Range(0,2);
			
			if(i==0){
				zombieAnim.CrossFade(deadname);
			}else if(zombieAnim.GetClip("die2")){
				 zombieAnim.CrossFade("die2");
			}else{
				zombieAnim.CrossFade(deadname);
			}
		}
		
		if(deathSound && !GameManager.isMute){
			audio.clip = deathSound;
			audio.volume = 1.0f;
			audio.Play();
		}
		
		//remove death zombie from the list
		if(damageSource != 2){
			// Non-bomb kills leave the list now; bomb kills stay listed until DestroyObject runs
			// two seconds later.
			SceneManager.zombieList.Remove(gameObject);
		}
		
		
		
		Invoke("blood",1.5f);
		
		Invoke("DestroyObject",2);
	}
	
	void DestroyObject(){
		GeneratePickup();
		
		if( damageSource == 2 && SceneManager.zombieList.Contains(gameObject)){
			SceneManager.zombieList.Remove(gameObject);
		}
		
		Destroy(gameObject);
	}
	
	void GeneratePickup(){
		
		//player dependant, player height
		float pickupOffset = 4.016724f;
		
		// The drop chance is one in three (0 to 9 out of 0 to 29). Index 0 and index 1 then each
		// get 20% and index 2 gets 60%, so pickups needs at least three entries.
		if(pickups.Length > 0){
			int pickupPer = Random.Range(0,30);
			if(pickupPer < 10){
				//random call pickup
				int pickUp = Random.Range(0,10);
			
				if(pickUp < 2){
					pickUp = 0;
				}else if(pickUp < 4){
					pickUp = 1;
				}else{
					pickUp = 2;
				}
				
				// The pickup spawns at the fixed height pickupOffset, not at the zombie's own
				// height.
				GameObject item = (GameObject)Instantiate(pickups[pickUp], new Vector3(transform.position.x, pickupOffset, transform.position.z), Quaternion.Euler(0,0,0));
				item.SetActive(true);
			}
		}
		
	}
	
	
	void OnGUI(){
		
	}
	
	void blood () {
		
		Instantiate(deadparticles,transform.position,deadparticles.transform.rotation);
	}
}
