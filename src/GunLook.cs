/*
 * Aims the held gun from the crosshair's local position each frame and cycles between unlocked
 * guns. changegun reads the lock1 to lock6 flags from PlayerPrefs and moves to the next unlocked
 * gun, wrapping to the start; thisgun is 1-based while gun and gunlock are 0-based, so gun[thisgun
 * - 1] is the active weapon.
 */
using UnityEngine;

public class GunLook : MonoBehaviour {

    [HideInInspector]
    float rotationX = 0F;
    [HideInInspector]
    float rotationY = 0F;

    public UISprite reloadrotate;

    public UISprite smallcross;

    public UISprite spraycross;

    public GameObject[] gun = new GameObject[3];

    private int[] gunlock = new int[6];

    public int thisgun = 1;

    public int gunNums = 3;

    public GameObject firecross;

    public GameObject withGun;
    public float minimumX = -50F;
    public float maximumX = 50F;
    public float minimumY = -50F;
    public float maximumY = 50F;

    void Start() {
        // The stored choice is reset to 1 first, so thisgun always starts at 1.
        PlayerPrefs.SetInt("gun", 1);

        thisgun = PlayerPrefs.GetInt("gun", 1);
    }

    void Update() {
        // Offset is scaled by 0.1 and y is negated for pitch: a crosshair at (200, 600) gives yaw
        // 20 and pitch -60, clamped to -50.
        rotationX = -firecross.transform.localPosition.y * 0.1f;
        rotationY = firecross.transform.localPosition.x * 0.1f;

        rotationX = ClampAngle(rotationX, minimumX, maximumX);
        rotationY = ClampAngle(rotationY, minimumY, maximumY);

        transform.localEulerAngles =
            new Vector3( rotationX, rotationY,  0);

    }

    /// <summary>
    /// Wraps the angle by one turn when beyond plus or minus 360, then clamps it to the range.
    /// </summary>
    static float ClampAngle( float angle, float min, float max ) {
        if ( angle < -360f )
            angle += 360f;
        if ( angle > 360f )
            angle -= 360f;

        return Mathf.Clamp( angle, min, max );
    }

    void OnGUI() {
    }

    /// <summary>
    /// Activates only the gun selected by thisgun, sends it changegun, and shows the gun UI.
    /// </summary>
    void showgun( int gunid ) {

        for ( int i = 0; i < gunNums; i++ ) {
            if ( i == thisgun - 1 ) {
                gun[i].SetActive( true );
                gun[i].SendMessage( "changegun" );
            } else {
                gun[i].SetActive( false );
            }
        }

        showgunUI();
    }

    void showgunUI() {
        withGun.gameObject.SetActive( true );
        firecross.gameObject.SetActive( true );
    }

    void hideGunUI() {
        withGun.gameObject.SetActive( false );
        firecross.gameObject.SetActive( false );
    }

    void changegun() {

        if ( GameManager.State != GameState.Run ) {
            return;
        }

        gunlock[0] = PlayerPrefs.GetInt( "lock1", 0 );
        gunlock[1] = PlayerPrefs.GetInt( "lock2", 0 );
        gunlock[2] = PlayerPrefs.GetInt( "lock3", 0 );
        gunlock[3] = PlayerPrefs.GetInt( "lock4", 0 );
        gunlock[4] = PlayerPrefs.GetInt( "lock5", 0 );
        gunlock[5] = PlayerPrefs.GetInt( "lock6", 0 );

        // Searches forward from the slot after the current gun; with thisgun 2 and lock3 set,
        // gun[2] becomes active and thisgun becomes 3.
        for ( int i = thisgun; i < gunNums; i++ ) {
            if ( gunlock[i] == 1 ) {
                gun[thisgun - 1].SendMessage( "deletebullet" );
                gun[thisgun - 1].GetComponent<gunfire>().isloading = false;
                gun[thisgun - 1].SetActive( false );
                gun[i].SetActive( true );
                smallcross.gameObject.SetActiveRecursively( true );
                reloadrotate.gameObject.SetActiveRecursively( false );
                gun[i].SendMessage( "changegun" );
                thisgun = i + 1;
                return;
            }
        }

        // Nothing unlocked further on, so the search wraps from slot 0 up to and including the
        // current slot.
        for ( int i = 0; i < thisgun; i++ ) {
            if ( gunlock[i] == 1 ) {
                gun[thisgun - 1].SendMessage( "deletebullet" );
                gun[thisgun - 1].GetComponent<gunfire>().isloading = false;
                gun[thisgun - 1].SetActive( false );
                gun[i].SetActive( true );
                smallcross.gameObject.SetActiveRecursively( true );
                reloadrotate.gameObject.SetActiveRecursively( false );
                gun[i].SendMessage( "changegun" );
                thisgun = i + 1;
                return;
            }
        } 

    }
}
