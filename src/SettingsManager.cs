/*
 * Runs the settings overlay: audio toggles plus Play Games and Facebook login. Start turns the
 * stored volumes into on or off states and labels, and reads the current account names. Toggles
 * apply to the mixer at once, but values are written to PlayerPrefs only when CloseMe runs. Login
 * buttons start a coroutine that waits for the service's done flag, then refreshes the labels.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Audio;

public class SettingsManager : MonoBehaviour
{
    public Text musiclbl, sfxlbl, gplaylbl, gplayNametxt, fbLabel, fbName;

    private GPlayService gplayService;
    private FBManager fbManager;
    public AudioMixer volumeMixer;

    /// <summary>
    /// Each holds only 0 (on) or -80 dB (off, the mixer's floor).
    /// </summary>
    private float sfxvolume, musicvolume;

    void Awake()
    {
        gplayService = FindObjectOfType<GPlayService>();
        fbManager = FindObjectOfType<FBManager>();
    }

    // Use this for initialization
    void Start()
    {
        // Any stored value other than 0 counts as off and is normalised to -80.
        if (PlayerPrefs.GetFloat("sfxvolume", 0) == 0)
        {
            sfxlbl.text = "SFX is On";
            sfxvolume = 0;
        }
        else
        {
            sfxlbl.text = "SFX is Off";
            sfxvolume = -80;
        }

        if (PlayerPrefs.GetFloat("musicvolume", 0) == 0)
        {
            musiclbl.text = "Music is On";
            musicvolume = 0;
        }
        else
        {
            musiclbl.text = "Music is Off";
            musicvolume = -80;
        }

        if (fbManager.Name.Equals("Anonymous"))
        {
            fbLabel.text = "login";
        }
        else
        {
            fbLabel.text = "Logout";
        }

        if (gplayService.gplayName.Equals("Anonymous"))
        {
            gplaylbl.text = "Login";
        }
        else
        {
            gplaylbl.text = "Logout";
        }
        gplayNametxt.text = gplayService.gplayName;
        fbName.text = fbManager.Name;
    }

    public void CloseMe()
    {
        // Toggle changes made since opening are saved only here; leaving another way keeps them in
        // the mixer but not in storage.
        PlayerPrefs.SetFloat("sfxvolume", sfxvolume);
        PlayerPrefs.SetFloat("musicvolume", musicvolume);
        PlayerPrefs.Save();
        StartCoroutine(ExitSettingScene());

    }

    private IEnumerator ExitSettingScene()
    {
        // The scene is unloaded by build index 4, not by name, so reordering the build scenes
        // changes which scene this closes.
        AsyncOperation unloadSettingScene = SceneManager.UnloadSceneAsync(4);
        while (!unloadSettingScene.isDone)
        {
            yield return null;
        }

    }

    /// <summary>
    /// Flips between 0 and -80 and pushes the value straight to the mixer's exposed parameter.
    /// </summary>
    public void SFXSound()
    {
        if (sfxvolume == 0)
        {
            sfxvolume = -80;
            sfxlbl.text = "SFX is Off";
        }
        else
        {
            sfxvolume = 0;
            sfxlbl.text = "SFX is On";
        }

        volumeMixer.SetFloat("sfxvolume", sfxvolume);
    }

    public void MusicSound()
    {
        if (musicvolume == 0)
        {
            musicvolume = -80;
            musiclbl.text = "Music is Off";
        }
        else
        {
            musicvolume = 0;
            musiclbl.text = "Music is On";
        }

        volumeMixer.SetFloat("musicvolume", musicvolume);
    }


    public void Glog()
    {
        gplayService.LogIn();
        StartCoroutine(SyncGPS());

        
    }

    public void FBlog()
    {
        fbManager.LogIn();
        StartCoroutine(SyncFb());
    }
        
    /// <summary>
    /// Polls once per frame until authentication reports done, then shows the name; "Anonymous"
    /// means no login, so the button offers Login again.
    /// </summary>
    private IEnumerator SyncGPS()
    {
        while (!gplayService.isDoneAuthenticate)
        {
            yield return null;
        }

        gplayNametxt.text = gplayService.gplayName;
        if (gplayService.gplayName.Equals("Anonymous"))
        {
            gplaylbl.text = "Login";
        }
        else
        {
            gplaylbl.text = "Logout";
        }
    }

    /// <summary>
    /// This works the same way as SyncGPS, but waits on the Facebook manager's done flag.
    /// </summary>
    private IEnumerator SyncFb()
    {
        while (!fbManager.isDone)
        {
            yield return null;
        }
        fbName.text = fbManager.Name;
        if (fbManager.Name.Equals("Anonymous"))
        {
            fbLabel.text = "Login";
        }
        else
        {
            fbLabel.text = "Logout";
        }
    }
}
