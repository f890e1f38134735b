/*
 * Shows the chosen skin as a preview child in the store. On Awake a coroutine loads the saved skin
 * prefab under this transform and applies the saved jump force. SetSkin swaps in another skin
 * asynchronously, and SetJumpforce pushes a new force into the current skin's PlayerSkin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerStore : MonoBehaviour {
    public float jumpForce = 10f;
    public Rigidbody2D rb;
    PlayerSkin pSkin;
    void Awake()
    {
        StartCoroutine(SyncPlayerSkin());
    }
    IEnumerator SyncPlayerSkin()
    {
        string skinName = PlayerPrefs.GetString("playerskinSelected", "DefaultSkin");

        ResourceRequest reqSkin = Resources.LoadAsync("Prefabs/PlayerSkin/" + skinName, typeof(GameObject));
        while (!reqSkin.isDone)
        {
            yield return null;
        }
        GameObject playerSkin = Instantiate(reqSkin.asset as GameObject);
        // Parented under this object so that SyncSelectedSkin can later find it as child 0 and
        // replace it.
        playerSkin.transform.parent = this.transform;
        playerSkin.transform.localPosition = new Vector3(0, 0, 0);
        rb = playerSkin.GetComponent<Rigidbody2D>();

        jumpForce = PlayerPrefs.GetFloat("Jumpforce", 5.5f);
        // A stored 0 is treated as unset and replaced by the 5.5 default.
        if (jumpForce == 0)
            jumpForce = 5.5f;

        pSkin = playerSkin.GetComponent<PlayerSkin>();
        pSkin.SetJumpforce(jumpForce);
    }

    public void SetJumpforce(float jf)
    {
        jumpForce = jf;
        // Requires a skin to have loaded, because pSkin is assigned only at the end of a load
        // coroutine.
        pSkin.SetJumpforce(jf);
    }
    public void SetSkin(string skinName)
    {
        StartCoroutine(SyncSelectedSkin(skinName));
    }
    IEnumerator SyncSelectedSkin(string skinName)
    {
        ResourceRequest reqSkin = Resources.LoadAsync("Prefabs/PlayerSkin/" + skinName, typeof(GameObject));
        while (!reqSkin.isDone)
        {
            yield return null;
        }

        // The previous skin is removed only once the new one has loaded, so loads that overlap
        // still leave a single skin child under the preview.
        if (transform.childCount > 0)
        {
            Transform temp = transform.GetChild(0);
            // Unparenting first makes the new skin child 0 immediately, since Destroy only takes
            // effect at the end of the frame.
            temp.parent = null;
            Destroy(temp.gameObject);
        }

        GameObject playerSkin = Instantiate(reqSkin.asset as GameObject);
        playerSkin.transform.parent = this.transform;
        playerSkin.transform.localPosition = Vector3.zero;
        pSkin = playerSkin.GetComponent<PlayerSkin>();
        // Carries the current jump force over, so the new preview skin uses the same force as the
        // one it replaced.
        pSkin.SetJumpforce(jumpForce);

    }

}
