/*
 * A stationary knife-throwing zombie. From two seconds after Start it tries a throw every five
 * seconds. Between throws and hit reactions it idles while alive.
 */
using UnityEngine;

public class throwknife : MonoBehaviour {

	public Transform knifepoint;
	 
	
	public Rigidbody knife;
	private Vector3 direction;
	public Transform player;
	
	private float t;
	private float distance;
	 
	private Vector3 target;
	
	private Animation zombieAnim;
	
	public bool isActive;
	
	// Use this for initialization
	void Start () {
		
		if(!SceneManager.playermove){
			SetTarget();
		}
		// The repeat runs regardless of isActive and game state; only the isDead check in
		// throwoneknife stops a throw.
		InvokeRepeating("throwoneknife",2,5);
		zombieAnim = gameObject.GetComponentInChildren<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GameManager.State != GameState.Run || !isActive){
			return;
		}
		
		if(!zombieAnim.IsPlaying("hitted") && !zombieAnim.IsPlaying("throwknife") && !gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			
			zombieAnim.CrossFade("idle");
		}
 		
	}
	
	void throwoneknife () {
		
		if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			
			zombieAnim.CrossFade("throwknife");
			
			Invoke("getknife",zombieAnim["throwknife"].length);
		}
	}
	
	void getknife () {
		
		target = player.position;
		direction = target-knifepoint.position;
		 
		Quaternion rotation = Quaternion.LookRotation(direction);
		Rigidbody clone = (Rigidbody)Instantiate(knife,knifepoint.position,rotation);
		// Velocity is 0.3 times the offset, so flight takes about 3.3 s at any range, ignoring
		// gravity: a target 10 units away gives 3 units per second.
		clone.velocity = new Vector3(direction.x*0.3f,direction.y*0.3f,direction.z*0.3f);
		
		clone.gameObject.SetActive(true);
	}
	
	void SetTarget () {
		isActive = true;
		
	}
	
	
}
