/*
 * Drives the main menu. On wake it shows the banner and displays the best score and name saved by
 * the game-over screen. Button indices start a click sound and then load a scene, open a page,
 * show the leaderboard or end the process. Scene loads go through a coroutine that reports
 * progress on a slider and a percentage label.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames;
using System.Diagnostics;
using System.Collections;
using UnityEngine.SceneManagement;

public class MenuManager : MonoBehaviour
{
    public AudioSource playSound;
    private GPlayService gplayService;
    public GameObject preloadPanel;
    public Slider preloadSlider;
    public Text preloadText;
    public Text bestScoreText, bestScoreNameText;
    private Ads ads;

    /// <summary>
    /// Awake finds Ads, but Start finds GPlayService, so the leaderboard button relies on Start
    /// having run.
    /// </summary>
    void Awake()
    {
        ads = FindObjectOfType<Ads>();
        ads.ShowBanner();
        // The defaults cover a first run with nothing saved: 0 and "Anonymous".
        bestScoreText.text = PlayerPrefs.GetInt("BestScore", 0).ToString();
        bestScoreNameText.text = PlayerPrefs.GetString("bestscorename", "Anonymous");
    }

    // Use this for initialization
    void Start()
    {
        gplayService = FindObjectOfType<GPlayService>();
    }

    public void OnButtonClick(int btn)
    {

        playSound.Play();
        // Game and store loads use Single mode and clear the banner first; settings loads
        // additively over the menu and leaves the banner up.
        switch (btn)
        {
            case 0:
                ads.ClearBanner();
                preloadPanel.SetActive(true);
                StartCoroutine(SyncScene("GameScene", LoadSceneMode.Single));
                break;
            case 1:
                preloadPanel.SetActive(true);
                StartCoroutine(SyncScene("SettingScene", LoadSceneMode.Additive));
                break;
            case 2:
                Application.OpenURL("https://play.google.com/store/search?q=example games&c=apps");

                break;
            case 3:
                gplayService.ShowLeaderboard(false, 0);
                break;
            case 4:
                ads.ClearBanner();
                preloadPanel.SetActive(true);
                StartCoroutine(SyncScene("StoreScene", LoadSceneMode.Single));
                break;
            case 5:
                Application.OpenURL("https://www.facebook.com/ExampleGames/");
                break;
            case 6:
                // Button 6 ends the app by killing the current process outright.
                Process.GetCurrentProcess().Kill();
                break;
            default:
                break;
        }
    }

    private IEnumerator SyncScene(string sceneName, LoadSceneMode sceneMode)
    {
        AsyncOperation syncScene;
        if (sceneMode == LoadSceneMode.Additive)
        {
            syncScene = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        }
        else
        {
            syncScene = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        while (!syncScene.isDone)
        {
            // Scaled so that progress 0.9 reads 100: at 0.45 the label shows "Load: 50%".
            float loadFloat = Mathf.Round(Mathf.Clamp01(syncScene.progress / 0.9f) * 100);
            preloadText.text = "Load: " + loadFloat.ToString() + "%";
            preloadSlider.value = loadFloat;
            yield return null;
        }

        // After a Single load this scene is gone, so only the additive settings overlay needs the
        // preload panel hidden.
        if (sceneMode == LoadSceneMode.Additive)
        {
            preloadPanel.SetActive(false);
        }
    }
}
