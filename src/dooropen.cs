/*
 * Swings a door around rotAnchor's vertical axis at speed degrees per second, with the sign set by
 * isopen. A swing starts in Start once the current scene reaches openScene and the door is closed,
 * or whenever PlayAnimation arrives.
 */
using UnityEngine;

public class dooropen : MonoBehaviour {
    public bool roting;
    public bool isopen;
    public float closeAngle;
    public float openAngle;
    public float rotatedAngle;
    public Transform rotAnchor;
    public int speed;
    public int openScene;


    void Start() {        
        if (SceneManager.self.currentScene >= openScene) {
            if (!isopen) {
                roting = true;
            }
            Debug.Log(gameObject.name);
        }
    }

    void Update() {
        if (roting) {
            if (isopen) {
                rotateDoor(speed);
            } else {
                rotateDoor(-speed);
            }
        }
    }

    void rotateDoor(int Sp) {
        // Once the turned amount exceeds the gap between closeAngle and openAngle, isopen flips
        // and the swing stops.
        if (rotatedAngle <= Mathf.Abs(closeAngle - openAngle)) {
            transform.RotateAround(rotAnchor.position, Vector3.up, Sp * Time.deltaTime);

            rotatedAngle += Mathf.Abs(Sp) * Time.deltaTime;
        } else {
            isopen = !isopen;
            roting = false;
            // Reset so the next swing measures from zero.
            rotatedAngle = 0;
        }
    }

    void PlayAnimation() {
        if (!roting) {
            roting = true;
        }
        GameManager.self.PlaySmallDoorOpen();
    }
}
