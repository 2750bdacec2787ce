/*
 * Exposes a per-object penetration count, default 1, for other components to read.
 */
using UnityEngine;

public class BulletPenetration : MonoBehaviour {

	public int penetrateValue = 1; 


}
