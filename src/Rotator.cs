using UnityEngine;

/// <summary>
/// Spins about the z axis at speed degrees per second; the sign sets the direction.
/// </summary>
public class Rotator : MonoBehaviour {

	public float speed = 100.00f;
    // Update is called once per frame
    void Update () {
		transform.Rotate(0f,0f, speed *Time.deltaTime);
	}
}
