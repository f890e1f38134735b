/*
 * Applies saved mute preferences to two groups of audio sources, sound effects and music, and lets
 * each group be toggled. Each toggle flips its flag, sets mute on every source in its group,
 * stores 1 or 0 under its PlayerPrefs key and returns the new state.
 */
using UnityEngine;

public class SFXManager : MonoBehaviour {
    public AudioSource[] GameSFX,Music;
    public bool isMuteSFX,isMuteMusic;
	void Start () {
        // Only 0, or a missing key, counts as unmuted; any other stored value mutes the group.
        if (PlayerPrefs.GetInt("MuteSFX",0) == 0)
        {
            isMuteSFX = false;
            foreach (AudioSource sfx in GameSFX)
            {
                sfx.mute = isMuteSFX;
            }
        }
        else
        {
            isMuteSFX = true;
            foreach (AudioSource sfx in GameSFX)
            {
                sfx.mute = isMuteSFX;
            }
        }
        if (PlayerPrefs.GetInt("MuteMusic", 0) == 0)
        {
            isMuteMusic = false;
            foreach (AudioSource sfx in Music)
            {
                sfx.mute = isMuteMusic;
            }
        }
        else
        {
            isMuteMusic = true;
            foreach (AudioSource sfx in Music)
            {
                sfx.mute = isMuteMusic;
            }
        }
	}
    public bool MuteSFX()
    {
        isMuteSFX = !isMuteSFX;

        foreach (AudioSource sfx in GameSFX)
        {
            sfx.mute = isMuteSFX;
        }

        if (isMuteSFX)
        {
            PlayerPrefs.SetInt("MuteSFX",1);
        }
        else
        {
            PlayerPrefs.SetInt("MuteSFX", 0);
        }
        // Written to disk now instead of waiting for the application to quit.
        PlayerPrefs.Save();
        return isMuteSFX;
    }
    public bool MuteMusic()
    {
        isMuteMusic = !isMuteMusic;

        foreach (AudioSource sfx in Music)
        {
            sfx.mute = isMuteMusic;
        }
        if (isMuteMusic)
        {
            PlayerPrefs.SetInt("MuteMusic", 1);
        }
        else
        {
            PlayerPrefs.SetInt("MuteMusic", 0);
        }
        PlayerPrefs.Save();
        return isMuteMusic;
    }
}
