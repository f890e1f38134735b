/*
 * Spawns the selected player skin when the scene starts and then drives it. A coroutine loads the
 * skin prefab named in PlayerPrefs, places it, and hands its rigidbody to Jump. It also passes the
 * saved jump force to the skin's PlayerSkin and points the camera at it. Jump, PlayerChangeColor
 * and PlayExplode each play the matching sound and particles.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerMovement : MonoBehaviour {
    public Transform playerOriginPos;
    public Transform playerPointOnStore;
	public float jumpForce = 10f;
	public Rigidbody2D rb;
	private GameManager theGameManager;

    public AudioSource jumpSound,changeColorSound,explodeSound;
    public GameObject playerSkin;

    public FollowCamera fCamera;

    public ParticleSystem changeColorParticle;
    public ParticleSystem explodeParticle;
	
    private int currentPlayerSkin;

	public AudioSource jumpSfx;
    void Awake()
    {
        StartCoroutine(SyncPlayerSkin());
    }
    IEnumerator SyncPlayerSkin() {
        string skinName = PlayerPrefs.GetString("playerskinSelected", "DefaultSkin");

        // The load is asynchronous, so rb keeps its Inspector value until the coroutine finishes,
        // and a Jump before then uses that value.
        ResourceRequest reqSkin = Resources.LoadAsync("Prefabs/PlayerSkin/" + skinName, typeof(GameObject));
        while (!reqSkin.isDone) {
            yield return null;
        }
        // This local variable hides the public playerSkin field, which is left unchanged.
        GameObject playerSkin = Instantiate(reqSkin.asset as GameObject);
        playerSkin.transform.position = new Vector3(0, -2.0f, 0);
        rb = playerSkin.GetComponent<Rigidbody2D>();

		jumpForce = PlayerPrefs.GetFloat ("Jumpforce",5.5f);
		playerSkin.GetComponent<PlayerSkin> ().SetJumpforce (jumpForce);
        fCamera.player = playerSkin.transform;
    }

	public void Jump(){
        // Velocity is replaced rather than added to, so every jump gives the same upward speed,
        // such as 5.5 units per second, however fast the body was falling.
        rb.velocity = Vector2.up * jumpForce;

		if (jumpSfx.isPlaying) {
			jumpSfx.Stop ();
		}
		jumpSfx.Play ();
	}
    public void PlayChangeColor(Vector3 particlePos)
    {
        changeColorSound.Play();
        changeColorParticle.transform.position = particlePos;
        changeColorParticle.Play();
    }

    public void PlayExplode(Vector3 particlePose)
    {
        explodeSound.Play();
        explodeParticle.transform.position = particlePose;
        explodeParticle.Play();
    }
}
