using UnityEngine;

public class hidelabel : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Not called in this file; it can be triggered by name, for example as a tween finish
	/// callback.
	/// </summary>
	void hideself(){
		Destroy(gameObject.GetComponent<TweenPosition>());

		gameObject.SetActiveRecursively(false);
		
	}
}
