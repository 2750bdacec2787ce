/*
 * Holds two flags: isdead, set by the changedead broadcast, and isActive, toggled by HeadActiveF
 * and HeadActiveT.
 */
using UnityEngine;

public class headshot : MonoBehaviour {

	public bool isdead=false;

	public bool isActive = true;
	// Use this for initialization
	void Start () {
	
		isdead = false;
		
	
		
	}
	
	void changedead(){
		isdead = true;
	} 
	
	void HeadActiveF () {
		isActive = false;
	}
	
	void HeadActiveT () {
		isActive = true;
	}
}
