/*
 * Plays the Take 001 clip and the door-shake sound on PlayAnimation.
 */
using UnityEngine;

public class doorshake : MonoBehaviour {
    private void PlayAnimation() {
        Debug.Log("doorshake");
        gameObject.GetComponent<Animation>().Play("Take 001");
        GameManager.self.PlayDoorShake();
    }
}
