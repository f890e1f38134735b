/*
 * Handles the pause panel. Escape or button 0 resumes through the GameManager and hides the panel.
 * The other buttons restart, open settings as an overlay or return to the menu. Leaving this panel
 * always resets Time.timeScale to 1, because the time scale is global and carries over into the
 * next scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using UnityEngine.Advertisements;

public class PauseManager : MonoBehaviour
{
    public GameManager theGameManager;
    private Ads ads;

    void Awake()
    {
        ads = FindObjectOfType<Ads>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Time.timeScale = 1f;
            theGameManager.SetResume();
            gameObject.SetActive(false);
        }
    }

    public void OnButtonClick(int btn)
    {
        // Settings (2) neither resets the time scale nor hides the panel, so the game stays paused
        // under the overlay.
        switch (btn)
        {
            case 0:
                Time.timeScale = 1f;
                ads.ClearBanner();
                theGameManager.SetResume();
                gameObject.SetActive(false);
                break;
            case 1:
                Time.timeScale = 1f;
                ads.ClearBanner();
                StartCoroutine(SyncScene("GameScene", LoadSceneMode.Single));
                gameObject.SetActive(false);
                break;
            case 2:
                StartCoroutine(SyncScene("SettingScene", LoadSceneMode.Additive));
                break;
            case 3:
                Time.timeScale = 1f;
                ads.ClearBanner();
                StartCoroutine(SyncScene("MenuScenes"
                    , LoadSceneMode.Single));
                gameObject.SetActive(false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Loads with the given mode and only waits for completion; unlike the menus, it shows no
    /// progress.
    /// </summary>
    private IEnumerator SyncScene(string sceneName, LoadSceneMode sceneMode)
    {
        AsyncOperation syncScene = SceneManager.LoadSceneAsync(sceneName, sceneMode);
        while (!syncScene.isDone)
        {
            yield return null;
        }
    }
}
