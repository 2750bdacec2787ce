/*
 * Sends Activate down the hierarchy, receivers optional, then emits once from every child
 * ParticleEmitter.
 */
using UnityEngine;

public class MuzzleFlash : MonoBehaviour {

    void MuzzleFlash1() {
        BroadcastMessage("Activate",SendMessageOptions.DontRequireReceiver);
        foreach ( ParticleEmitter particle in GetComponentsInChildren<ParticleEmitter>() ) {
            particle.Emit();
        }
    }
}
