using UnityEngine;

/// <summary>
/// Hides this object once the mode-lock preference equals 1.
/// </summary>
public class SurviveLock : MonoBehaviour {

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // The preference is checked every tenth frame to save reads; once hidden, Update stops
        // running.
        if ( Time.frameCount % 10 == 0 ) {
            if ( PlayerPrefs.GetInt( "game2ModeLock", 0 ) == 1 ) {
                gameObject.SetActive( false );
            }

        }
    }
}
