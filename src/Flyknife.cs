/*
 * A spinning thrown knife that lives at most five seconds. On hitting a collider named Cube1 it
 * adds the daoba UI element, removes itself and sends ApplyDamage up that collider's hierarchy;
 * any other hit removes it after half a second. Its own ApplyDamage makes it drop by playing a
 * sound, turning gravity on and pushing it at the given point.
 */
using UnityEngine;
 
public class Flyknife : MonoBehaviour {
	public GameObject daoba;
	public GameObject knifehit;
	public Camera cam;
	private Vector2 p;
	private Vector3 collisionp;
	public AudioClip[] collisonsound;
	void Start () {
		Destroy(gameObject,5f);
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(400*Time.deltaTime,0,0); 
	}
	
	void OnCollisionEnter (Collision collision) {
		if(collision.collider.name == "Cube1"){
		
			collisionp = transform.localPosition;
			p = cam.WorldToScreenPoint(collisionp); 
			
			p = new Vector2(p.x - Screen.width/2, p.y - Screen.height/2);
			if(daoba){
				NGUITools.AddChild(GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), daoba);
			}
			
			// Destroy is deferred to the end of the frame, so the message below still goes out.
			Destroy(gameObject);
			object[] arr = new object[3];
				arr[0] = 20;
				arr[1] = true;
				arr[2] = collision.transform.position;
			
			collision.collider.SendMessageUpwards("ApplyDamage", arr, SendMessageOptions.DontRequireReceiver);
			
		}else{
			Destroy(gameObject,0.5f);
		}
	}
	
	void ApplyDamage(object[] arr)
	{
		Vector3 p1 = (Vector3)arr[2];
		audio.clip = collisonsound[0];
		audio.volume = 1f;
		audio.Play();
		
		rigidbody.useGravity = true;
		Physics.gravity = new Vector3(0,-10.0f,0);
		// These are integer ranges: x is 5 to 9, and y and z are -10 to 9, so the x part of the
		// force is 5000 to 9000.
		Vector3 direction = new Vector3(Random.Range(5,10),Random.Range(-10,10),Random.Range(-10,10));
		rigidbody.AddForceAtPosition(direction*1000,p1);
		 
		Instantiate(knifehit,transform.position,knifehit.transform.rotation);
		
	}
	
}
