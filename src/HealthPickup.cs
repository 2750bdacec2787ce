/*
 * Spins the pickup and, after one second, destroys it, counts it in getpyxides and heals the
 * player with a floating tip label, keeping health at most 100.
 */
using UnityEngine;

public class HealthPickup : MonoBehaviour {

    private float startTime;
    public GameObject addhealth;
    public GameObject firecross;
	
    void Start() {
        startTime = Time.time;
    }

    void Update() {
        transform.Rotate( Vector3.up * Time.deltaTime * 80);

        if ( Time.time - startTime > 1 ) {
            Destroy(gameObject);
            playerstate.getpyxides++;
            // At 90 or below the full 10 fits under 100.
            if ( playerstate.health <= 90 ) {
                playerstate.health += 10;

                GameObject toObj =  NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addhealth );

                toObj.GetComponent<UILabel>().text = "health+10";

            }
            else {

                // Only the gap to 100 is added: at 95 the label reads health+5.
                var gained = 100 - playerstate.health;

                playerstate.health += 100 - playerstate.health;

                GameObject toObj =  NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addhealth );

                toObj.GetComponent<UILabel>().text = "health+" + gained;

            }
        }
    }
}
