/*
 * Stops this object from ever rising above its starting position and destroys it once it drops to
 * desPos.
 */
using UnityEngine;

public class StayPosition : MonoBehaviour {
	public Transform readyPos, gameOverPos,desPos,post;
	private Vector3 originPos;

	void Start(){
		originPos = transform.position;
	}

	void Update(){
		if (transform.position.y > originPos.y) {
			transform.position = originPos;
		}

		if (transform.position.y <= desPos.position.y) {
			Destroy (gameObject);
		}
	}
}
