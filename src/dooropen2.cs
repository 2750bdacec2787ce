/*
 * Slides a door along its local x axis by distance at speed units per second. A slide starts in
 * Start when the current scene is past openScene and the door is closed, or on PlayAnimation.
 */
using UnityEngine;

public class dooropen2 : MonoBehaviour {
    public float distance;
    private float transDistance;
    public bool trans;
    public bool isopen;
    public int speed;
    public int openScene;

    void Start() {
        if (SceneManager.self.currentScene > openScene && !isopen) {
            trans = true;
        }
    }

    void Update() {
        if (trans) {
            if (isopen) {
                MoveDoor(speed);
            } else {
                MoveDoor(-speed);
            }
        }
    }

    void MoveDoor(int Sp) {
        if (transDistance < distance) {
            // The final step moves exactly the remainder, so the door stops at distance: with
            // distance 2 and steps of 0.08, the 25th step covers the last 0.08.
            if (distance - transDistance <= Mathf.Abs(Sp) * Time.deltaTime) {
                transform.Translate(Vector3.left * (distance - transDistance) * (Sp / Mathf.Abs(Sp)));
                isopen = !isopen;
                trans = false;
                transDistance = 0;
            } else {
                transform.Translate(Vector3.left * Sp * Time.deltaTime);
                transDistance += Mathf.Abs(Sp) * Time.deltaTime;
            }
        }
    }
    void PlayAnimation() {
        if (!trans) {
            trans = true;
        }
        GameManager.self.PlayBigDoorOpen();
    }
}
