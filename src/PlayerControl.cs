using UnityEngine;

/// <summary>
/// Walks or runs the player to the mission point that SceneManager sets, turning it toward the
/// point's rotation.
/// </summary>
public class PlayerControl : MonoBehaviour {

	public float walkSpeed = 3;
	public float runSpeed = 6;
	public float rotateSpeed = 1;

	void Update () {
		if(GameManager.State != GameState.Run || !SceneManager.playermove) return;
		float speed = playerstate.mPlayerState == PlayerState.Run ? runSpeed : walkSpeed;
		transform.position = Vector3.MoveTowards(transform.position, SceneManager.playposition, speed * Time.deltaTime);
		transform.rotation = Quaternion.Slerp(transform.rotation, SceneManager.playrotation, rotateSpeed * Time.deltaTime);
	}
}
