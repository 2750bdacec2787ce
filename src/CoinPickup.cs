using UnityEngine;

/// <summary>
/// Adds 100 coins after one second, stopping at 99999.
/// </summary>
public class CoinPickup : MonoBehaviour {

    private float startTime;
    public GameObject addmoney;
    public GameObject firecross;

    void Start() {
        startTime = Time.time;
    }

    void Update() {
        transform.Rotate( Vector3.up * Time.deltaTime*80 );

        if ( Time.time - startTime > 1 ) {
            Destroy(gameObject);
            // From 99899 or less a full 100 always fits within 99999.
            if ( playerstate.jinqian <= 99899 ) {
                playerstate.jinqian += 100;

                GameObject toObj = NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addmoney );

                toObj.GetComponent<UILabel>().text = "$+100";

            } else {
                // Only what is left up to 99999: nothing at or above it, so the label shows +0.
                var gained = playerstate.jinqian < 99999 ? 99999 - playerstate.jinqian : 0;

                playerstate.jinqian += gained;

                GameObject toObj = NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addmoney );

                toObj.GetComponent<UILabel>().text = "$+" + gained;

            }
        }
    }
}
