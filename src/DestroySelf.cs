/*
 * Offers three actions: spawn the next prefab when set, destroy each object found by the listed
 * names plus this one, or destroy this one after delay seconds.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {

    public string[] names;
    public GameObject next;
    public float delay = 0.0f;

    public void getNext() {
        if ( next ) {
            Instantiate( next );
        }
    }

    public void DestroyAll() {
        for ( int i = 0; i < names.Length; i++ ) {
            Destroy( GameObject.Find( names[i] ) );
        }
        Destroy( gameObject );
    }

    public void Destroyself() {
        Destroy( gameObject, delay );
    }
}
