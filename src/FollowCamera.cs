/*
 * Moves the camera smoothly toward the player on each physics step, and only upward, because the
 * move applies only while the player is above the camera.
 */
using UnityEngine;

public class FollowCamera : MonoBehaviour {
	public Transform player;
	Vector3 targetPos;
	public Vector3 offset;
	public float yLimit;
	public float smootSpeed = 0.125f;
	Vector3 smoothPosition;
	
	void FixedUpdate () {
		targetPos = player.position;
		// The fraction is smootSpeed times the step, so 0.125 × 0.02 closes 0.25% of the gap per
		// step.
		smoothPosition = Vector3.Lerp(transform.position, targetPos, smootSpeed * Time.fixedDeltaTime);
		
		if(player.position.y > transform.position.y){
			// Depth stays fixed at -10 whatever the player's z is.
			smoothPosition.z = -10;
			transform.position = smoothPosition;
		}

	}
}
