/*
 * Receives SceneManager's PlayAnimation message, playing the break animation and window sound.
 */
using UnityEngine;

public class WindowBroken : MonoBehaviour {

	void PlayAnimation()
	{		
		this.gameObject.GetComponent<Animation>().Play("Take 001");
		GameManager.self.PlayWinBroken();
	}
}
