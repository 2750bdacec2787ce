using UnityEngine;

public class crowfly : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Only logs on start.
		Debug.Log("starts");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
