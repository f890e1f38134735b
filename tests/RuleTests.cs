/*
 * Checks the single rules behind the play-through features on the same launched sessions, often
 * setting a condition directly, such as network reachability, mode start scores or an excluded
 * colour, to reach one branch.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules and branches that those features rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void Store_RefusesWhenDiamondsAreShortAndAcceptsAnExactBalance()
    {
        Launch(("Diamond", 29));
        // SKIN03 costs 30, so 29 diamonds buy nothing and a slider unlock at 30 stays locked;
        // SKIN02 then leaves 4, and an unlock price of exactly 4 succeeds, down to 0.
        Run("click MenuManager.OnButtonClick 4", "wait 1", "click StoreManager.OnButtonClick 2", "click StoreManager.BuyButtonClick");
        Assert.Equal(("29", 0), (Text("diamondText"), PlayerPrefs.GetInt("SKIN03")));
        Run("click StoreManager.UnloadButtonClick 30");
        Assert.True(Find<StoreManager>().lockSliderGameObject.activeSelf);
        Run("click StoreManager.OnButtonClick 1", "click StoreManager.BuyButtonClick");
        Assert.Equal(("4", 1), (Text("diamondText"), PlayerPrefs.GetInt("SKIN02")));
        Run("click StoreManager.UnloadButtonClick 4");
        Assert.Equal((false, 0), (Find<StoreManager>().lockSliderGameObject.activeSelf, PlayerPrefs.GetInt("Diamond")));
    }

    [Theory]
    [InlineData(2, true, false)]
    [InlineData(3, true, true)]
    [InlineData(5, false, false)]
    public void GameOver_OffersTheRewardOnlyOnlineWithAScoreOfThree(int score, bool online, bool offered)
    {
        Launch();
        Play();
        // The network is cut after the run starts, so only the check at game over sees it; a score
        // of 2 online and of 5 offline get no reward panel.
        if (!online) Application.internetReachability = NetworkReachability.NotReachable;
        EndRun(score);
        Assert.Equal(offered, Find<GameOverManager>().rewardPanel.activeSelf);
    }

    [Fact]
    public void GameOver_ShowsTheInterstitialEverySecondTime()
    {
        Launch();
        var shown = new List<bool>();
        for (int i = 0; i < 3; i++)
        {
            // Each round reads only the console text printed since it began; with fresh prefs the
            // video ad shows at the second of three game overs.
            int before = Output.Length;
            Play();
            EndRun(0);
            shown.Add(Output.Substring(before).Contains("[Ads] video"));
            Run("click GameOverManager.OnButtonClick 4", "wait 1");
        }
        Assert.Equal(new[] { false, true, false }, shown);
    }

    [Theory]
    [InlineData("Ann", "ann.g", "Ann")]
    [InlineData(null, "ann.g", "ann.g")]
    [InlineData(null, null, "Anonymous")]
    public void GameOver_NamesTheBestScoreByFacebookThenPlayGames(string fbUser, string gplayUser, string expected)
    {
        Environment.SetEnvironmentVariable("FB_USER", fbUser);
        Environment.SetEnvironmentVariable("GPLAY_USER", gplayUser);
        // The best-score name comes from Facebook when signed in, then from Play Games, else
        // Anonymous; a score of 1 replaces the saved 'Old' in each case.
        Launch(("FBLOG", 1), ("bestscorename", "Old"));
        InSettings("Glog");
        Play();
        EndRun(1);
        Assert.Equal(expected, PlayerPrefs.GetString("bestscorename"));
    }

    [Fact]
    public void Switcher_NeverGivesTheCurrentOrTheExcludedColour()
    {
        Launch();
        Play();
        PlayerSkin ball = Find<PlayerSkin>();
        // Thirty rounds, since the switcher's pick is random: a switcher on the ball that excludes
        // one other colour must give a third colour, and the change never ends the run.
        for (int i = 0; i < 30; i++)
        {
            string current = ball.currentColor;
            string excluded = GameScenes.ColorNames.First(c => c != current);
            Find<ColorBonusManager>().createSwitchColor(ball.transform.position, excluded);
            Run("wait 1");
            Assert.DoesNotContain(ball.currentColor, new[] { current, excluded });
        }
        Assert.True(ball.gameObject.activeSelf);
    }

    [Fact]
    public void LevelManager_DrawsOnlyTheModesThatTheScoreHasReached()
    {
        Launch();
        Play();
        // At a score of 7, 200 draws yield only the very easy and easy modes.
        Find<ScoreManager>().UpdateScore(7, Vector3.zero);
        var drawn = Enumerable.Range(0, 200).Select(i => Find<LevelManager>().RandomObjectMode()).Distinct().OrderBy(m => m);
        Assert.Equal(new[] { LevelManager.OBJECTMODES.VERYEASY, LevelManager.OBJECTMODES.EASY }, drawn);
    }

    [Fact]
    public void ObstacleManager_CreatesVeryHardModeFromTheVeryHardPools()
    {
        Launch();
        Play();
        // Only the last start score can be reached, so each new obstacle should come from the very
        // hard pools.
        Find<LevelManager>().modeStartScores = new[] { int.MaxValue, int.MaxValue, int.MaxValue, int.MaxValue, 0 };
        ObstacleManager manager = Find<ObstacleManager>();
        for (int i = 0; i < 4; i++) manager.CreateObstacle();
        var veryHard = manager.veryHardObStacle.SelectMany(p => p.getObjectList).ToList();
        Assert.All(manager.Obstacles.TakeLast(4), o => Assert.Contains(o, veryHard));
    }

    [Fact]
    public void LinearSquareMotion_GoesRoundTheSquaresEdges()
    {
        Launch();
        Play();
        GameObject square = Find<ObstacleManager>().veryHardObStacle[1].GetPooledObstacle();
        square.SetActive(true);
        Transform part = square.transform.GetComponentsInChildren<LinearSquareMotion>()[0].transform;
        var edges = new HashSet<string>();
        for (int i = 0; i < 250; i++)
        {
            Run("wait 1");
            Vector3 p = part.localPosition;
            // The moving part stays on a square of half-side 1.5: the larger of |x| and |y| is
            // 1.5. A corner counts as the first edge in the order right, top, left, and 250 frames
            // must visit all four edges.
            Assert.Equal(1.5f, Math.Max(Math.Abs(p.x), Math.Abs(p.y)), 3);
            edges.Add(p.x > 1.49f ? "right" : p.y > 1.49f ? "top" : p.x < -1.49f ? "left" : "bottom");
        }
        Assert.Equal(4, edges.Count);
    }

    [Fact]
    public void PlayGames_FailedSignInStaysAnonymousAndEnds()
    {
        Launch();
        Run("click GPlayService.LogIn");
        // Without GPLAY_USER the sign-in fails, the name stays Anonymous and the attempt is still
        // marked done.
        Assert.Equal(("Anonymous", true), (Find<GPlayService>().gplayName, Find<GPlayService>().isDoneAuthenticate));
    }

    [Fact]
    public void Facebook_LoginWithoutNetworkChangesNothing()
    {
        Environment.SetEnvironmentVariable("FB_USER", "Ann");
        Launch();
        Application.internetReachability = NetworkReachability.NotReachable;
        InSettings("FBlog");
        // With the network cut after launch, a Facebook sign-in leaves the name, login state and
        // FBLOG pref unchanged.
        Assert.Equal(("Anonymous", false, 0), (Find<FBManager>().Name, Facebook.Unity.FB.IsLoggedIn, PlayerPrefs.GetInt("FBLOG")));
    }

    [Fact]
    public void Banner_IsClearedOnlyAfterItWasDisplayed()
    {
        Launch();
        Run("click Ads.ClearBanner", "click Ads.ClearBanner");
        // The banner shows on the menu, so the first clear hides it and the second prints nothing.
        Assert.Single(Output.Split('\n'), l => l.StartsWith("[RevMob] banner hidden"));
    }

    [Fact]
    public void Menu_QuitEndsTheProgram()
    {
        // Runs the host as its own process, since quitting ends it: commands go in on standard
        // input, the 'show' after quit never prints the scene list, and the exit code is not 0.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll")) { RedirectStandardInput = true, RedirectStandardOutput = true };
        using Process host = Process.Start(start);
        host.StandardInput.Write("wait 2\nclick MenuManager.OnButtonClick 6\nshow\n");
        host.StandardInput.Close();
        string output = host.StandardOutput.ReadToEnd();
        host.WaitForExit();
        Assert.DoesNotContain("scenes:", output);
        Assert.NotEqual(0, host.ExitCode);
    }
}
