using UnityEngine;

public class menuAudio : MonoBehaviour {
	AudioSource myAudio;
	// Use this for initialization
	void Start () {
		myAudio = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so muting takes effect without the mute button touching this
		// source.
		if (!GameManager.isMute) {
			if (!myAudio.isPlaying) {
				myAudio.Play();
			}
		}else {
			if(myAudio.isPlaying){
				myAudio.Stop();
			}
		}
	}
}
