/*
 * Holds particle systems for scoring, death, color change, a general effect, skin unlock and skin
 * change, and plays each one at a requested position. Start replaces the first four prefab
 * references with scene instances, so their play methods act on those copies. The unlock and
 * change-skin systems are used exactly as assigned.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ParticleManager : MonoBehaviour {
	public ParticleSystem ScoreParticle, DeathParticle, ChangeColorParticle , EffectParticl;
	public ParticleSystem UnlockSkinParticle, ChangeSkinParticle;
	public Transform effecPosition;
	public GameObject gameObj;

	void Start () {
		// Reassigning the field means every later call affects the scene instance, not the prefab
		// asset.
		ScoreParticle = Instantiate (ScoreParticle);

		ScoreParticle.gameObject.SetActive (false);

		DeathParticle = Instantiate (DeathParticle);

		DeathParticle.gameObject.SetActive (false);

		ChangeColorParticle = Instantiate (ChangeColorParticle);

		ChangeColorParticle.gameObject.SetActive (false);

        // Unlike the other three, this instance is left active after Start; playEffect activates
        // it again anyway, and stopAndHideEffect hides it.
        EffectParticl = Instantiate (EffectParticl);
	}
	public void playScoreParticle(Vector3 pos){
		ScoreParticle.gameObject.SetActive (true);
		ScoreParticle.transform.position = new Vector3 (pos.x, pos.y, pos.z);

		// Stopping a running system before Play restarts the burst at the new position instead of
		// continuing the previous one.
		if (ScoreParticle.isPlaying)
			ScoreParticle.Stop ();
		ScoreParticle.Play ();
	}

	public void playDeathParticle(Vector3 pos){
		
		DeathParticle.gameObject.SetActive (true);

		DeathParticle.transform.position = new Vector3(pos.x, pos.y, pos.z);

		if (DeathParticle.isPlaying)
			DeathParticle.Stop ();
		DeathParticle.Play ();
	}
	public void playChangeColorParticle(Vector3 pos){
		ChangeColorParticle.gameObject.SetActive (true);

		ChangeColorParticle.transform.position = new Vector3(
			pos.x, 
			pos.y, 
			pos.z
		);

		if (ChangeColorParticle.isPlaying)
			ChangeColorParticle.Stop ();
		ChangeColorParticle.Play ();

	}
	public void playEffect(){
		EffectParticl.gameObject.SetActive (true);

		// Only the x and y of effecPosition are used; z is fixed at 0.
		EffectParticl.transform.position = new Vector3 (
			effecPosition.position.x, 
			effecPosition.position.y, 
			0
		);
		// The system is paused rather than stopped here, so Play resumes the existing particles
		// instead of starting fresh.
		if (EffectParticl.isPlaying)
			EffectParticl.Pause ();
		EffectParticl.Play ();
	}
    public void playUnlockParticle(Vector3 pos)
    {
        UnlockSkinParticle.gameObject.SetActive (true);

        // Pinned at z = -5, whatever z was passed in.
        UnlockSkinParticle.transform.position = new Vector3 (pos.x,pos.y, -5.0f);

        if (UnlockSkinParticle.isPlaying) {
            UnlockSkinParticle.Stop ();
        }
        UnlockSkinParticle.Play ();
    }


    public void playChangeSkinParticle(Vector3 pos)
    {
        ChangeSkinParticle.gameObject.SetActive (true);

        ChangeSkinParticle.transform.position = new Vector3 (
            pos.x, 
            pos.y, 
            -5.0f
        );

        if (ChangeSkinParticle.isPlaying) {
            ChangeSkinParticle.Stop ();
        }
        ChangeSkinParticle.Play ();
    }
    public void stopAndHideEffect()
    {
        EffectParticl.Pause ();
        EffectParticl.gameObject.SetActive (false);
    }    
}
