/*
 * Shows one random sprite of the first four at a time, switching every 1/speed to 2/speed seconds.
 */
using UnityEngine;

public class SpriteAnimation : MonoBehaviour {
    public UISprite[] mySprite;
    public int speed;
    private float mTime;
    private int curNum;

    void Start() {
        mTime = Time.time;
    }

    void Update() {

        if ( Time.time - mTime >= 0 ) {            
            mTime = Time.time + 1f / speed * Random.Range(1f, 2f);
            mySprite[curNum].gameObject.SetActive(false);
            // The upper bound is excluded, so indices run 0 to 3 and mySprite needs at least four
            // entries.
            curNum = Random.Range(0, 4);
            mySprite[curNum].gameObject.SetActive(true);

        }
    }
}
