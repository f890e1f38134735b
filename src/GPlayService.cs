using UnityEngine;
using GooglePlayGames;

/// <summary>
/// Play Games sign-in and leaderboard. gplayName is "Anonymous" while signed out. isDoneAuthenticate
/// goes false when LogIn starts and true when it ends, whether it succeeds or not.
/// </summary>
public class GPlayService : MonoBehaviour {
    public string gplayName = "Anonymous";
    public bool isDoneAuthenticate;

    void Awake()
    {
        PlayGamesPlatform.Activate();
    }

    /// <summary>
    /// Toggles the session: it signs in when signed out, and otherwise signs out.
    /// </summary>
    public void LogIn()
    {
        isDoneAuthenticate = false;
        if (!PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.Authenticate(AuthCallback);
        }
        else
        {
            PlayGamesPlatform.Instance.SignOut();
            gplayName = "Anonymous";
            isDoneAuthenticate = true;
        }
    }

    private void AuthCallback(bool success)
    {
        if (success)
        {
            gplayName = PlayGamesPlatform.Instance.GetUserDisplayName();
        }
        else
        {
            gplayName = "Anonymous";
        }
        isDoneAuthenticate = true;
    }

    /// <summary>
    /// Sends the score to the high-score leaderboard; nothing is sent while signed out.
    /// </summary>
    public void SubmitScore(int score)
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.ReportScore(score, GPGSIds.leaderboard_tap_tap_switch_color_high_score, success => { });
        }
    }

    public void ShowLeaderboard(bool submit, int score)
    {
        if (submit)
        {
            SubmitScore(score);
        }
        PlayGamesPlatform.Instance.ShowLeaderboardUI(GPGSIds.leaderboard_tap_tap_switch_color_high_score);
    }
}
