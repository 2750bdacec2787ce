/*
 * Spins the pickup and, after one second, destroys it, counts the pickup and may grant a bomb with
 * a floating tip label.
 */
using UnityEngine;

public class BombPickup : MonoBehaviour {

    private float startTime;
    public GameObject addbomb;
    public GameObject firecross;
    void Start() {
        startTime = Time.time;
    }

    void Update() {
        transform.Rotate(Vector3.up * Time.deltaTime * 80);

        if ( Time.time - startTime > 1 ) {
            Destroy(gameObject);
            playerstate.getbomb++;
            // From 48 or below one more bomb fits, so bombleft never passes 49 here; otherwise
            // only getbomb grows.
            if ( playerstate.bombleft <= 48 ) {
                playerstate.bombleft++;

                GameObject toObj = NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addbomb );

                toObj.GetComponent<UILabel>().text = "bomb+1";

            }
        }
    }
}
