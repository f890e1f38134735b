/*
 * Looks up skin prefabs by index and plays the unlock and change-skin sounds, restarting either
 * sound if it is already playing.
 */
using UnityEngine;

public class SkinManager : MonoBehaviour {

    public GameObject[] skinList;
    public AudioSource unlockSound, ChangeSkindSound;

    public GameObject getSkinByIndex(int index)
    {
        // An index outside skinList throws IndexOutOfRangeException.
        return skinList[index];
    }
    public void PlayUnlock()
    {
        if (unlockSound.isPlaying)
        {
            unlockSound.Stop();
        }
        unlockSound.Play();
    }

    public void PlayChangeSkin()
    {
        if (ChangeSkindSound.isPlaying)
        {
            ChangeSkindSound.Stop();
        }
        ChangeSkindSound.Play();
    }
}
