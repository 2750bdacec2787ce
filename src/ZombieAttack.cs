/*
 * Melee attack for a zombie, started by an Attack message. Each attack picks a clip and blocks new
 * attacks until that clip ends. Shortly before the clip's midpoint it sends ApplyDamage with
 * damage to target, unless this zombie has died by then.
 */
using UnityEngine;

public class ZombieAttack : MonoBehaviour {
	
	public AudioClip attackSound;
	public Transform target;
	float nextAttackTime =0.0f;
	public int damage;
	public float attackTime;
	
	public bool isActive =false;
	
	Animation zombieAnim;
	public string attackname;

	// Use this for initialization
	void Start () {
		
		zombieAnim = gameObject.GetComponentInChildren<Animation>();
		
		isActive = true;

	}
	
	void Attack () {
		 
		if(Time.time > nextAttackTime && isActive){
			
			
			
			if(attackSound && !GameManager.isMute){
				
				audio.PlayOneShot(attackSound);
			}
			
			zombieAnim.Stop();
			if(gameObject.GetComponent<ZombieDamageReceiver>().iscrawling){
				
				attackname = "fallattack";
				
			}else{
				// Integer Random.Range excludes the upper bound, so this yields attack1 or
				// attack2.
				attackname = "attack"+Random.Range(1,3);
			}
			
			if(gameObject.GetComponent<ZombieDamageReceiver>().iscrawling){
				
			   attackTime = zombieAnim[attackname].length*2;
				nextAttackTime = Time.time + attackTime;
				zombieAnim[attackname].speed = 0.5f;
				zombieAnim.CrossFade(attackname);
				
				// Crawling attacks play at half speed, so attackTime doubles: a 1 s clip locks out
				// attacks for 2 s and lands the hit at 0.9 s.
				Invoke("diaoxue",attackTime/2-0.1f); 
				
			}else{
				
				attackTime = zombieAnim[attackname].length;
				nextAttackTime = Time.time + attackTime;
				zombieAnim.CrossFade(attackname);
				
				Invoke("diaoxue",attackTime/2-0.1f);
			}
			
		}
	}
	
	void diaoxue () {
		
		if(!gameObject.GetComponent<ZombieDamageReceiver>().isDead){
			Invoke("hurt",0);
		}
		
	}
	
	void OnGUI () {
 
		
	}
	
	void hurt () {

		object[] arr = new object[2];
		arr[0] = damage;
		arr[1] = false;
		
		target.SendMessage("ApplyDamage",arr,SendMessageOptions.DontRequireReceiver);
		
	}
}
