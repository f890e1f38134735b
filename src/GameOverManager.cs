/*
 * Runs the game-over screen. On wake it caches the shared services found in the scene, loads the
 * stored diamond and best-score totals, and opens the reward offer when the device is online.
 * Start then banks the round's score as diamonds, fills the labels, paces full-screen ads, saves
 * the account name shown beside the best score and submits the score. Buttons and Escape reach
 * other scenes through one loading coroutine, and a finished rewarded video adds diamonds through
 * its result callback.
 */
using Facebook.Unity;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class GameOverManager : MonoBehaviour
{

    public Text scoreText, totalDiamondTxt, BestScore;
    public GameObject reward, panelScene, rewardPanel;
    public Slider syncSlider;


    /// <summary>
    /// Both are read in Awake; bestScoreInt only feeds its label, while totalDiamond is the running
    /// total that Start and HandleShowResult add to and save.
    /// </summary>
    private int bestScoreInt, totalDiamond;
    private GPlayService gplayService;
    private FBManager fbManager;
    private ScoreManager theScoreManager;
    private Ads ads;

    private void Awake()
    {
        gplayService = FindObjectOfType<GPlayService>();
        theScoreManager = FindObjectOfType<ScoreManager>();
        fbManager = FindObjectOfType<FBManager>();
        ads = FindObjectOfType<Ads>();

        totalDiamond = PlayerPrefs.GetInt("Diamond", 0);
        // This reads the best score as stored when this object wakes, so a new best saved by
        // ScoreManager.EndGame before then is already included.
        bestScoreInt = PlayerPrefs.GetInt("BestScore", 0);


        // The offer needs a connection and a score of at least 3; a score of exactly 3 shows it,
        // although Start submits only scores above 3.
        if (Application.internetReachability != NetworkReachability.NotReachable && theScoreManager.Score >= 3)
        {
            rewardPanel.SetActive(true);
        }

    }

    private void Start()
    {
        // Each point of the round becomes one diamond: with 40 stored and a score of 7, the total
        // becomes 47 and is saved at once.
        totalDiamond += theScoreManager.Score;
        totalDiamondTxt.text = totalDiamond.ToString();
        scoreText.text = theScoreManager.Score.ToString();
        BestScore.text = bestScoreInt.ToString();
        PlayerPrefs.SetInt("Diamond", totalDiamond);
        PlayerPrefs.Save();

        ads.ShowBanner();
        // A persisted counter paces full-screen video. A stored 0 becomes 1 and nothing shows; the
        // next game over reaches 2, resets to 0 and tries the ad. The counter resets even when no
        // ad is ready, so that turn is skipped rather than deferred.
        int adsTimeShow = PlayerPrefs.GetInt("adsTimeShow", 0);
        adsTimeShow++;
        if (adsTimeShow >= 2)
        {
            adsTimeShow = 0;
            if (Advertisement.IsReady())
            {
                Advertisement.Show("video");
            }
        }

        PlayerPrefs.SetInt("adsTimeShow", adsTimeShow);

        // The Facebook name wins, then the Play Games name, else "Anonymous"; the menu screen
        // reads this key.
        if (!fbManager.Name.Equals("Anonymous"))
        {
            PlayerPrefs.SetString("bestscorename", fbManager.Name);
        }
        else if (!gplayService.gplayName.Equals("Anonymous"))
        {
            PlayerPrefs.SetString("bestscorename", gplayService.gplayName);
        }
        else
        {
            PlayerPrefs.SetString("bestscorename", "Anonymous");

        }

        PlayerPrefs.Save();

        if (theScoreManager.Score > 3)
        {
            gplayService.SubmitScore(theScoreManager.Score);
        }


    }

    void Update()
    {

        // Escape acts like the menu button and clears the banner first, because the menu loads in
        // Single mode.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ads.ClearBanner();
            StartCoroutine(AsyncScene("MenuScenes", LoadSceneMode.Single));
        }
    }

    public void OnButtonClick(int btn)
    {


        // Indices come from the UI buttons: 0 reloads the game scene, 1 opens the store page, 2
        // shows the leaderboard with this score, 3 overlays settings, 4 returns to the menu, 5
        // requests a rewarded video and 6 shares the score. Other values do nothing.
        switch (btn)
        {
            case 0:
                ads.ClearBanner();
                StartCoroutine(AsyncScene("GameScene",LoadSceneMode.Single));
                break;
            case 1:
                Application.OpenURL("https://play.google.com/store/search?q=example%20games&c=apps&hl=en");
                break;
            case 2:
                gplayService.ShowLeaderboard(true, theScoreManager.Score);
                break;
            case 3:
                StartCoroutine(AsyncScene("SettingScene", LoadSceneMode.Additive));
                break;
            case 4:
                ads.ClearBanner();
                StartCoroutine(AsyncScene("MenuScenes", LoadSceneMode.Single));
                break;
            case 5:
                ShowRewardVideo();
                // The panel closes right after the request, whether or not a video was ready, so
                // the offer can be taken only once per game over.
                rewardPanel.SetActive(false);
                break;
            case 6:
                fbManager.ShareLink(theScoreManager.Score);
                break;
            default:
                break;
        }
    }

    private IEnumerator AsyncScene(string sceneName, LoadSceneMode sceneMode)
    {
        panelScene.SetActive(true);
        AsyncOperation asyncScene;
        if (sceneMode == LoadSceneMode.Additive)
        {
             asyncScene = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
        }
        else 
        {
             asyncScene = SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }


        while (!asyncScene.isDone)
        {
            // Progress is scaled so that 0.9 counts as 100 percent: 0.45 gives 50, and 0.95 clamps
            // to 100.
            float loadFloat = Mathf.Round(Mathf.Clamp01(asyncScene.progress / 0.9f) * 100);
            syncSlider.value = loadFloat;
            yield return null;
        }

        // A Single load replaces this scene, so only an additive overlay needs the loading panel
        // hidden again.
        if (sceneMode == LoadSceneMode.Additive)
        {
            panelScene.SetActive(false);
        }
    }

    void ShowRewardVideo()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            Advertisement.Show("rewardedVideo", options);
        }
    }

    /// <summary>
    /// Only a finished video pays out: 15 diamonds go to the total, the label and PlayerPrefs.
    /// Skipped or failed results change nothing.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                totalDiamond += 15;
                totalDiamondTxt.text = totalDiamond.ToString() ;
                PlayerPrefs.SetInt("Diamond", totalDiamond);
                PlayerPrefs.Save();
                break;
            case ShowResult.Skipped:
                break;
            case ShowResult.Failed:
                break;
        }
    }
}
