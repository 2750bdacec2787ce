/*
 * Holds per-scene object arrays and a mission list, without behaviour.
 */
using UnityEngine;

public class sceneinfo : MonoBehaviour {

	public GameObject[] sceneDonghua;
	public GameObject[] sceneEndDonghua;	
	public GameObject sceneObject;

	public int[] missionList;
}
