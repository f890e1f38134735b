/*
 * Boots the game: it starts Unity Ads, applies the saved volume levels to the mixer and loads the
 * menu. Before loading the menu, it keeps the given object alive across scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Audio;
using UnityEngine.Advertisements;

public class PreloadGame : MonoBehaviour
{
    public AudioMixer volumeMixer;
    public GameObject dontDestroy;

    private void Awake()
    {
        // The second argument turns test mode off.
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);
    }


    // Use this for initialization
    void Start()
    {        
        // A missing value defaults to 0 dB, which is full volume; the settings screen stores -80
        // for muted.
        volumeMixer.SetFloat("sfxvolume", PlayerPrefs.GetFloat("sfxvolume", 0));
        volumeMixer.SetFloat("musicvolume", PlayerPrefs.GetFloat("musicvolume", 0));
        StartCoroutine(SyncGame());
    }
    private IEnumerator SyncGame()
    {
        // A Single load destroys the objects in this scene, so this call is what lets dontDestroy
        // survive into the menu.
        DontDestroyOnLoad(dontDestroy);
        AsyncOperation asyncScene = SceneManager.LoadSceneAsync("MenuScenes", LoadSceneMode.Single);
        while (!asyncScene.isDone)
        {
            yield return null;
        }
    }
}
