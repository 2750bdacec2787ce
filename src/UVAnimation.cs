using UnityEngine;

public class UVAnimation : MonoBehaviour {
	float x;
	public float speed;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolls the texture horizontally and wraps back to zero once the offset reaches 1.
		x = this.gameObject.GetComponent<Renderer>().material.mainTextureOffset.x;
		if(x >= 1){
		gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0,0);
		}else {
		gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(x+=speed*Time.deltaTime , 0);
		}
	}
}
