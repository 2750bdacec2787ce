using UnityEngine;

public class reloadrotate : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Fixed degrees per frame, so spin speed follows the frame rate.
        gameObject.transform.Rotate( 0,0, 1.5f);
    }
}
