using System;
using UnityEngine;

/// <summary>
/// One gun: fires a ray through the crosshair, hurts what it hits and reloads when the clip is
/// empty.
/// </summary>
public class gunfire : MonoBehaviour {

	public int damage = 40;
	public int clipSize = 8;
	public float reloadTime = 2;
	public Camera cam;
	public GameObject firecross;
	public UISprite smallcross;
	public UISprite reloadrotate;
	public bool isloading;
	int bulletleft;

	// The fire button broadcasts this to the gun holder, so only the active gun hears it.
	void fire () {
		if(GameManager.State != GameState.Run || isloading) return;
		bulletleft--;
		BroadcastMessage("MuzzleFlash1", SendMessageOptions.DontRequireReceiver);

		// The crosshair's local position is its offset from the screen centre.
		Vector3 cross = firecross.transform.localPosition;
		Ray ray = cam.ScreenPointToRay(new Vector3(Screen.width / 2 + cross.x, Screen.height / 2 + cross.y, 0));
		RaycastHit[] hits = Physics.RaycastAll(ray);
		Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));

		int penetrate = GetComponent<BulletPenetration>() ? GetComponent<BulletPenetration>().penetrateValue : 1;
		bool hit = false;
		foreach(RaycastHit h in hits){
			if(penetrate == 0) break;
			// The player's own colliders are skipped.
			if(h.transform.root == transform.root) continue;
			hit = true;
			penetrate--;
			headshot head = h.collider.GetComponent<headshot>();
			if(head && head.isActive && !head.isdead){
				h.collider.SendMessageUpwards("HeadShotDead", h.point, SendMessageOptions.DontRequireReceiver);
			}else{
				object[] arr = new object[]{ damage, true, h.point };
				h.collider.SendMessageUpwards("ApplyDamage", arr, SendMessageOptions.DontRequireReceiver);
				if(h.collider.name == "leg"){
					h.collider.SendMessageUpwards("LegShot", arr, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		if(!hit){
			UIManager.self.ShowMiss();
		}
		if(bulletleft <= 0){
			reload();
		}
	}

	void reload () {
		isloading = true;
		reloadrotate.gameObject.SetActive(true);
		smallcross.gameObject.SetActive(false);
		Invoke("reloaded", reloadTime);
	}

	void reloaded () {
		bulletleft = clipSize;
		isloading = false;
		reloadrotate.gameObject.SetActive(false);
		smallcross.gameObject.SetActive(true);
	}

	// The gun being put away drops its pending reload.
	void deletebullet () {
		CancelInvoke("reloaded");
	}

	// The gun taken in hand has a full clip.
	void changegun () {
		bulletleft = clipSize;
	}
}
