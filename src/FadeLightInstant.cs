/*
 * Fades this object's light from 3 to zero once Activate is received, first waiting out delay
 * seconds, at a rate set so the fade lasts fadeTime.
 */
using UnityEngine;

public class FadeLightInstant : MonoBehaviour {

    public float delay;

    public float fadeTime;

    private float startIntensity = 3.0f;

    private float fadeSpeed;

    private float intensity;

    private Color color;

    private bool activated;

    void Start() {

        if ( light == null ) {
            // Without a light there is nothing to fade, so the component removes itself.
            Destroy( this );
            return;
        }

    }

    void Update() {

        if ( activated == false )return;

        if ( delay > 0.0 ) {

            delay -= Time.deltaTime;
        } else if ( intensity > 0.0 ) {

            intensity -= fadeSpeed * Time.deltaTime;

            light.intensity = intensity;
        }
    }

    void Activate() {

        light.intensity = startIntensity;

        intensity = light.intensity;

        activated = true;

        if ( fadeTime > 0.0 ) {
            // With fadeTime 0.5 the intensity of 3 drops by 6 per second.
            fadeSpeed = intensity / fadeTime;
        } else {
            // A fadeTime of 0 or less falls back to a one-second fade.
            fadeSpeed = intensity;
        }
    }
}
