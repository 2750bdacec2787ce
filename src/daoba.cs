using UnityEngine;

public class daoba : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Removes the object one second after it starts.
		Destroy(this.gameObject,1);
	}
}
