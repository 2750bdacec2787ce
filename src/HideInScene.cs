/*
 * Deactivates its object whenever enabled in game mode 2, or once the current scene number reaches
 * hideAfterScene.
 */
using UnityEngine;

public class HideInScene : MonoBehaviour {
	public int hideAfterScene;
	void Start () {
	
	}
	void OnEnable() {
		if(SceneManager.gamemode == 2){
			gameObject.SetActive(false);
		}else {
			if(SceneManager.self.currentScene>=hideAfterScene){
				gameObject.SetActive(false);
				Debug.Log("hide"+gameObject.name);
			}
		}
	}

}
