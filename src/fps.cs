/*
 * Shows frames per second as an on-screen label, averaging timeScale divided by deltaTime over
 * half-second windows.
 */
using UnityEngine;

public class fps : MonoBehaviour {
    private static float frames;
    private static float timeleft;
    private float nowframe;
    private static float accum = 0;
    void printFrame() {
        timeleft -= Time.deltaTime;
        accum += (Time.timeScale / Time.deltaTime);
        ++frames;

        // timeleft starts at 0, so the first frame publishes a one-frame reading.
        if (timeleft <= 0) {
            nowframe = accum / frames;

            timeleft = 0.5f;
            accum = 0;
            frames = 0;
        }
    }

    void Update() {
        printFrame();

    }

    void OnGUI() {
        GUI.Label(new Rect(10, 10, 100, 100), nowframe.ToString("f2"));
    }
}
