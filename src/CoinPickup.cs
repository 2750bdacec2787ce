using UnityEngine;

/// <summary>
/// Adds 100 coins after one second.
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
            // At 99999 or less the full 100 is added, so the total can reach 100099.
            if ( playerstate.jinqian <= 99999 ) {
                playerstate.jinqian += 100;

                GameObject toObj = NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addmoney );

                toObj.GetComponent<UILabel>().text = "$+" + 100;

            } else {
                // Above the cap the total is set back to 99999; the label then reads 100 minus the
                // new total.
                playerstate.jinqian += 99999 - playerstate.jinqian;

                GameObject toObj = NGUITools.AddChild( GameObject.Find("UI Root (2D)/Camera/Anchor/PanelTips"), addmoney );

                toObj.GetComponent<UILabel>().text = "$+" + (100 - playerstate.jinqian);

            }
        }
    }
}
