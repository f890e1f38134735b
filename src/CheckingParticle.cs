/*
 * Deactivates its own game object once the attached particle system is no longer alive.
 */
using UnityEngine;

public class CheckingParticle : MonoBehaviour {
	private ParticleSystem myParticle;
	void Start () {
		myParticle = GetComponent<ParticleSystem> ();
	}
	void Update () {
		if (!myParticle.IsAlive ()) {
			this.gameObject.SetActive (false);
		}
	}
}
