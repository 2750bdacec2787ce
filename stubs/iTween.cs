// Stand-in for the iTween animation library: moveTo with the keys "x" and "time" moves the
// object's x position there, evenly over that time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	float startX, targetX, time, elapsed;

	public static void moveTo(GameObject target, Hashtable args) {
		iTween running = target.GetComponent<iTween>();
		if (running != null) Destroy(running);
		iTween tween = target.AddComponent<iTween>();
		tween.startX = target.transform.position.x;
		tween.targetX = Convert.ToSingle(args["x"]);
		tween.time = Convert.ToSingle(args["time"]);
	}

	void Update() {
		elapsed += Time.deltaTime;
		float factor = time > 0 ? Math.Min(1, elapsed / time) : 1;
		Vector3 p = transform.position;
		transform.position = new Vector3(startX + (targetX - startX) * factor, p.y, p.z);
		if (factor >= 1) Destroy(this);
	}
}
