using UnityEngine;

public class quitbutton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// NGUI calls OnClick by name when the object is clicked.
	/// </summary>
	void OnClick(){
		Application.Quit();
	}
}
