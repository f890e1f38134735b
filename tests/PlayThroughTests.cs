/*
 * Plays the game from scene 0 through the host's text commands (click, wait, tap, key) and checks
 * one feature per test by the loaded scenes, UI texts, saved prefs and the lines that ad, sign-in
 * and link calls print to the captured console. Most tests start with Launch, which saves the
 * given prefs and waits until the menu shows; Play and EndRun then move the session into a run and
 * on to the game-over screen. Commands act on one live session in order, so each assertion sees
 * what every earlier command left, and a click that loads a scene is followed by a wait before
 * that scene is read.
 */
using System;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a feature of the game, each played from scene 0 through the host's scenes.</summary>
public class PlayThroughTests : GameTest
{
    /// <summary>
    /// Sets the prefs by hand instead of calling Launch, because Launch waits two frames and this
    /// test reads the preload objects straight after Program.Start, before any frame runs.
    /// </summary>
    [Fact]
    public void Launch_StartsServicesAppliesVolumesAndShowsTheMenu()
    {
        Engine.Reset();
        PlayerPrefs.SetFloat("sfxvolume", -80);
        PlayerPrefs.SetInt("Diamond", 7);
        PlayerPrefs.Save();
        Program.Start();
        Find<PreloadGame>().volumeMixer.GetFloat("sfxvolume", out float sfx);
        Find<PreloadGame>().volumeMixer.GetFloat("musicvolume", out float music);
        // The saved SFX volume of -80 reaches the mixer; the music volume, never saved, reads 0.
        Assert.Equal((-80f, 0f), (sfx, music));
        Assert.True(Advertisement.isInitialized);
        Assert.Equal(7, StaticVarible.TOTALDIAMONDS);
        Assert.Equal(5.5f, StaticVarible.JUMPFORCE);
        Assert.Equal(43, StaticVarible.SKINNO);
        // The Ads object found before the first frame is the same one found after the menu loads,
        // so the services outlive the preload scene.
        Ads services = Find<Ads>();
        Run("wait 1");
        Assert.Equal(new[] { "MenuScenes" }, Scenes);
        Assert.Same(services, Find<Ads>());
        Assert.NotNull(Find<FBManager>());
        Assert.NotNull(Find<GPlayService>());
    }

    [Fact]
    public void Menu_ShowsBestScoreAndRoutesItsButtons()
    {
        Launch(("BestScore", 12), ("bestscorename", "Zoe"));
        Assert.Equal(("12", "Zoe"), (Text("bestScoreText"), Text("bestScoreNameText")));
        Assert.Contains("[RevMob] banner shown", Output);
        // Buttons 2, 3 and 5 only print a link or open the leaderboard; none loads a scene, so no
        // wait follows them.
        Run("click MenuManager.OnButtonClick 2", "click MenuManager.OnButtonClick 3", "click MenuManager.OnButtonClick 5");
        Assert.Contains("[OpenURL] https://play.google.com/store/search?q=example games&c=apps", Output);
        Assert.Contains("[PlayGames] leaderboard", Output);
        Assert.Contains("[OpenURL] https://www.facebook.com/ExampleGames/", Output);

        // Button 1 sets the preload text to 100% at once; the settings scene joins the menu only
        // after a frame, by which time the preload panel is hidden.
        Run("click MenuManager.OnButtonClick 1");
        Assert.Equal("Load: 100%", Text("preloadText"));
        Run("wait 1");
        Assert.Equal(new[] { "MenuScenes", "SettingScene" }, Scenes);
        Assert.False(Find<MenuManager>().preloadPanel.activeSelf);
        Run("click SettingsManager.CloseMe", "wait 1", "click SFXManager.MuteSFX");
        Assert.Equal(1, PlayerPrefs.GetInt("MuteSFX"));
        Assert.True(Find<SFXManager>().GameSFX[0].mute);
        // The store scene replaces the menu, whereas settings loads over it.
        Run("click MenuManager.OnButtonClick 4", "wait 1");
        Assert.Equal(new[] { "StoreScene" }, Scenes);
        Run("click StoreManager.OnExitSettings", "wait 1", "click MenuManager.OnButtonClick 0", "wait 1");
        Assert.Equal(new[] { "GameScene" }, Scenes);
    }

    [Fact]
    public void Play_JumpsScoresRecoloursAndEndsOnAWrongColour()
    {
        // The saved skin and jump force of 7 reach the ball spawned for the run; its name is the
        // SKIN05 prefab's clone name.
        Launch(("playerskinSelected", "SKIN05"), ("Jumpforce", 7f));
        Play();
        PlayerSkin ball = Find<PlayerSkin>();
        Rigidbody2D body = ball.GetComponent<Rigidbody2D>();
        Assert.Equal("SKIN05(Clone)", ball.name);
        Assert.Equal(7f, Find<PlayerMovement>().jumpForce);

        // With no tap for 100 frames the ball is still active above -2.6, which the test credits
        // to the hand bouncing it.
        Run("wait 100");
        Assert.True(ball.gameObject.activeSelf && ball.transform.position.y > -2.6f, "the hand bounces the ball");
        // One tap sets the upward speed to the jump force of 7, the range allowing up to 0.3 less
        // when it is read.
        Run("tap");
        Assert.InRange(body.velocity.y, 6.7f, 7f);

        // The lowest switcher is the first the ball reaches. Each round records the colour, then
        // taps and waits 8 frames, for at most 20 rounds; once the switcher is inactive the colour
        // differs from the last one recorded, a point is scored and the camera has risen.
        SwitchColor first = Object.FindObjectsOfType<SwitchColor>().OrderBy(s => s.transform.position.y).First();
        string before = ball.currentColor;
        for (int i = 0; i < 20 && first.gameObject.activeSelf; i++) { before = ball.currentColor; Run("tap", "wait 8"); }
        Assert.NotEqual(before, ball.currentColor);
        Assert.True(Find<ScoreManager>().Score >= 1);
        Assert.True(Find<FollowCamera>().transform.position.y > 0);

        // Tapping goes on until the run leaves PLAY, at most 300 rounds; the ball is then hidden,
        // time runs at half speed and the score is saved as the best, none having been saved
        // before.
        for (int i = 0; i < 300 && GameManager.CURRENTGAMESTATE == GameManager.GAMESTATE.PLAY; i++) Run("tap", "wait 4");
        Assert.False(ball.gameObject.activeSelf);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Equal(Find<ScoreManager>().Score, PlayerPrefs.GetInt("BestScore"));
        // After 80 more frames the game-over scene loads over the game scene and time is back to
        // full speed.
        Run("wait 80");
        Assert.Equal(new[] { "GameScene", "GameOverScene" }, Scenes);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Obstacles_StackWithBonusesAndAreRecycledBelowTheDestroyPoint()
    {
        Launch();
        Play();
        Run("wait 10");
        ObstacleManager manager = Find<ObstacleManager>();
        // Ten frames after Play there are 9 obstacles; at score 0 each one after the first comes
        // from the very easy pools.
        Assert.Equal(9, manager.Obstacles.Count);
        var veryEasy = manager.veryEasyObstacle.SelectMany(p => p.getObjectList).ToList();
        Assert.All(manager.Obstacles.Skip(1), o => Assert.Contains(o, veryEasy));
        var props = manager.Obstacles.Skip(1).Select(o => o.GetComponent<ObjectProperties>()).ToList();
        // Obstacles stack without gaps: each y equals the previous obstacle's upper y plus its own
        // padding, to 3 decimals. An upper y of 4 and a padding of 1.5 put the next one at 5.5.
        for (int i = 1; i < props.Count; i++)
            Assert.Equal(props[i - 1].GetUpperY() + props[i].GetYPadding(), props[i].transform.position.y, 3);
        // Each stacked obstacle carries a diamond at its first centre point, and each switcher
        // stands at some obstacle's bottom point.
        Assert.All(props, p => Assert.Contains(Object.FindObjectsOfType<ScoreDiamond>(), d => Near(d.transform, p.centerPoints[0])));
        Assert.All(Object.FindObjectsOfType<SwitchColor>(), s => Assert.Contains(props, p => Near(s.transform, p.bottomPoints)));

        // Records each obstacle's height and first rotator speed, null when it has no rotator,
        // before the camera moves.
        var before = manager.Obstacles.ToDictionary(o => o, o => (o.transform.position.y, o.transform.GetComponentsInChildren<Rotator>().FirstOrDefault()?.speed));
        GameObject start = manager.Obstacles[0];
        // Moving the camera to y 24 leaves the start obstacle below the destroy point; within 10
        // frames it is hidden and dropped while the count stays 9.
        Find<FollowCamera>().transform.position = new Vector3(0, 24, -10);
        Run("wait 10");
        Assert.False(start.activeSelf);
        Assert.DoesNotContain(start, manager.Obstacles);
        Assert.Equal(9, manager.Obstacles.Count);
        // An obstacle listed before the move that stood below y 24 is expected back in the list
        // with a rotator speed other than its old one.
        GameObject reused = manager.Obstacles.First(o => before.ContainsKey(o) && before[o].y < 24);
        Assert.NotEqual(before[reused].speed, reused.transform.GetComponentsInChildren<Rotator>()[0].speed);
    }

    /// <summary>
    /// Compares only x and y within 0.01, so a difference in z is ignored.
    /// </summary>
    static bool Near(Transform a, Transform b) { return Math.Abs(a.position.x - b.position.x) < 0.01f && Math.Abs(a.position.y - b.position.y) < 0.01f; }

    [Fact]
    public void Pause_StopsTimeAndOffersResumeRestartSettingsAndMenu()
    {
        Launch();
        Play();
        GameManager game = Find<GameManager>();
        // Escape pauses: over 10 frames the ball keeps its position, time scale is 0, the pause
        // panel shows and the banner has been shown a second time, after the menu's.
        Run("key Escape");
        Vector3 held = Find<PlayerSkin>().transform.position;
        Run("wait 10");
        Assert.Equal((0f, true, held), (Time.timeScale, game.PauseUI.activeSelf, Find<PlayerSkin>().transform.position));
        Assert.Equal(2, Output.Split("[RevMob] banner shown").Length - 1);
        Run("key Escape");
        Assert.Equal((1f, false, GameManager.GAMESTATE.PLAY), (Time.timeScale, game.PauseUI.activeSelf, GameManager.CURRENTGAMESTATE));

        // Pause button 0 resumes at full speed, and hiding the banner is the last line printed.
        Run("key Escape", "click PauseManager.OnButtonClick 0");
        Assert.Equal((1f, false), (Time.timeScale, game.PauseUI.activeSelf));
        Assert.EndsWith("[RevMob] banner hidden", Output.Trim());
        // Button 2 opens settings over the game while time stays stopped; button 1 then restarts
        // with a new GameManager and full speed.
        Run("key Escape", "click PauseManager.OnButtonClick 2", "wait 1");
        Assert.Equal(new[] { "GameScene", "SettingScene" }, Scenes);
        Assert.Equal(0f, Time.timeScale);
        Run("click SettingsManager.CloseMe", "wait 1", "click PauseManager.OnButtonClick 1", "wait 1");
        Assert.Equal(new[] { "GameScene" }, Scenes);
        Assert.Equal(1f, Time.timeScale);
        Assert.NotSame(game, Find<GameManager>());
        Run("key Escape", "click PauseManager.OnButtonClick 3", "wait 1");
        Assert.Equal(new[] { "MenuScenes" }, Scenes);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void GameOver_BanksTheScoreOffersARewardAndRoutesItsButtons()
    {
        // FB_USER names the user the Facebook sign-in returns; with FBLOG saved as 1 the session
        // starts signed in, so the best score is named after Ann.
        Environment.SetEnvironmentVariable("FB_USER", "Ann");
        Launch(("Diamond", 10), ("adsTimeShow", 1), ("FBLOG", 1));
        Play();
        // A score of 4 on 10 saved diamonds banks 14, sets the best to 4 and, with adsTimeShow at
        // 1, shows the video ad and resets that count to 0.
        EndRun(4);
        Assert.Equal(("4", "14", "4"), (Text("scoreText"), Text("totalDiamondTxt"), Text("BestScore")));
        Assert.Equal((14, "Ann", 0), (PlayerPrefs.GetInt("Diamond"), PlayerPrefs.GetString("bestscorename"), PlayerPrefs.GetInt("adsTimeShow")));
        Assert.Contains("[Ads] video", Output);
        Assert.True(Find<GameOverManager>().rewardPanel.activeSelf);

        // Button 5 plays the rewarded video and adds 15 diamonds, 14 becoming 29 on screen and in
        // prefs, and closes the panel.
        Run("click GameOverManager.OnButtonClick 5");
        Assert.Contains("[Ads] rewardedVideo", Output);
        Assert.Equal(("29", 29), (Text("totalDiamondTxt"), PlayerPrefs.GetInt("Diamond")));
        Assert.False(Find<GameOverManager>().rewardPanel.activeSelf);
        Run("click GameOverManager.OnButtonClick 1", "click GameOverManager.OnButtonClick 2", "click GameOverManager.OnButtonClick 6");
        Assert.Contains("[OpenURL] https://play.google.com/store/search?q=example%20games&c=apps&hl=en", Output);
        Assert.Contains("[PlayGames] leaderboard", Output);
        Assert.Contains("\"Beat my score 4\"", Output);
        // Button 3 loads settings over both the game and game-over scenes; button 0 later replays
        // with only the game scene left.
        Run("click GameOverManager.OnButtonClick 3", "wait 1");
        Assert.Equal(new[] { "GameScene", "GameOverScene", "SettingScene" }, Scenes);
        Run("click SettingsManager.CloseMe", "wait 1", "click GameOverManager.OnButtonClick 0", "wait 1");
        Assert.Equal(new[] { "GameScene" }, Scenes);
        EndRun(0);
        Run("click GameOverManager.OnButtonClick 4", "wait 1");
        Assert.Equal(new[] { "MenuScenes" }, Scenes);
        Play();
        EndRun(0);
        // Escape on the game-over screen also returns to the menu.
        Run("key Escape", "wait 1");
        Assert.Equal(new[] { "MenuScenes" }, Scenes);
    }

    [Fact]
    public void Settings_ShowSavedStateToggleSoundAndSignInAndSaveOnClose()
    {
        Environment.SetEnvironmentVariable("FB_USER", "Ann");
        Environment.SetEnvironmentVariable("GPLAY_USER", "ann.g");
        Launch(("sfxvolume", -80f));
        // With both users set, settings still show both services signed out, SFX off from the
        // saved -80 and music on.
        Run("click MenuManager.OnButtonClick 1", "wait 1");
        Assert.Equal(("SFX is Off", "Music is On", "login", "Login", "Anonymous"), (Text("sfxlbl"), Text("musiclbl"), Text("fbLabel"), Text("gplaylbl"), Text("gplayNametxt")));
        // One click each flips SFX to 0 and music to -80 and signs in to both services, and the
        // labels follow.
        Run("click SettingsManager.SFXSound", "click SettingsManager.MusicSound", "click SettingsManager.FBlog", "click SettingsManager.Glog");
        SettingsManager settings = Find<SettingsManager>();
        settings.volumeMixer.GetFloat("sfxvolume", out float sfx);
        settings.volumeMixer.GetFloat("musicvolume", out float music);
        Assert.Equal((0f, -80f), (sfx, music));
        Assert.Equal(("SFX is On", "Music is Off"), (Text("sfxlbl"), Text("musiclbl")));
        Assert.Equal(("Logout", "Ann", "Logout", "ann.g"), (Text("fbLabel"), Text("fbName"), Text("gplaylbl"), Text("gplayNametxt")));
        Run("click SettingsManager.CloseMe", "wait 1");
        Assert.Equal(new[] { "MenuScenes" }, Scenes);
        // The default of 1 for sfxvolume shows that closing really wrote 0.
        Assert.Equal((0f, -80f), (PlayerPrefs.GetFloat("sfxvolume", 1), PlayerPrefs.GetFloat("musicvolume")));
    }

    [Fact]
    public void Store_BuysSelectsAndTunesTheJumpForTheNextGame()
    {
        Launch(("Diamond", 100));
        Run("click MenuManager.OnButtonClick 4", "wait 1");
        StoreManager store = Find<StoreManager>();
        Assert.Equal("100", Text("diamondText"));
        // Store button 2 previews SKIN03, not owned, so only Buy shows; buying costs 30, 100
        // becoming 70, and reveals Select.
        Run("click StoreManager.OnButtonClick 2");
        Assert.Equal(("SKIN03(Clone)", true, false), (Find<PlayerStore>().transform.GetChild(0).name, store.BuyBtn.activeSelf, store.SelectBtn.activeSelf));
        Run("click StoreManager.BuyButtonClick");
        Assert.Equal(("70", 70, 1, true), (Text("diamondText"), PlayerPrefs.GetInt("Diamond"), PlayerPrefs.GetInt("SKIN03"), store.SelectBtn.activeSelf));
        // Unlocking the jump slider for 50 leaves 20 diamonds and saves IsBoughtJF as 1.
        Run("click StoreManager.SelectButtonClick", "click StoreManager.UnloadButtonClick 50");
        Assert.Equal(("SKIN03", false, 20, 1), (PlayerPrefs.GetString("playerskinSelected"), store.lockSliderGameObject.activeSelf, PlayerPrefs.GetInt("Diamond"), PlayerPrefs.GetInt("IsBoughtJF")));

        // A jump force of 8.4871 is shown, and later saved, rounded to 8.49.
        Run("click StoreManager.AdjustPlayerJumpforce 8.4871");
        Assert.Equal("8.49", Text("jumpforceText"));
        Transform preview = Find<PlayerStore>().transform.GetChild(0);
        float top = -9;
        for (int i = 0; i < 100; i++) { Run("wait 1"); top = Math.Max(top, preview.position.y); }
        Assert.True(top > 1.5f, "the preview bounces with the new jump force");

        // The unlock particle ends up at z -5 although the click passes z 0.
        Run("click SkinManager.PlayUnlock", "click ParticleManager.playUnlockParticle 1,2,0");
        Assert.True(Find<SkinManager>().unlockSound.isPlaying);
        ParticleSystem unlock = Find<ParticleManager>().UnlockSkinParticle;
        Assert.Equal((true, -5f), (unlock.isPlaying, unlock.transform.position.z));
        Run("click ParticleManager.playEffect", "wait 60");
        Assert.False(Find<ParticleManager>().EffectParticl.gameObject.activeSelf);

        Run("click StoreManager.OnExitSettings", "wait 1");
        Assert.Equal(new[] { "MenuScenes" }, Scenes);
        Assert.Equal(8.49f, PlayerPrefs.GetFloat("Jumpforce"));
        Play();
        Assert.Equal(("SKIN03(Clone)", 8.49f), (Find<PlayerSkin>().name, Find<PlayerMovement>().jumpForce));
    }

    [Fact]
    public void Facebook_RestoresTheSavedLoginAndTogglesIt()
    {
        Environment.SetEnvironmentVariable("FB_USER", "Ann");
        Launch(("FBLOG", 1));
        FBManager fb = Find<FBManager>();
        Assert.Equal(("Ann", true), (fb.Name, fb.isDone));
        InSettings("FBlog");
        // The first toggle signs out, saves FBLOG as 0 and removes FBNAME, so the default 'none'
        // comes back; the second signs in and saves both again.
        Assert.Equal(("Anonymous", 0, "none"), (fb.Name, PlayerPrefs.GetInt("FBLOG"), PlayerPrefs.GetString("FBNAME", "none")));
        InSettings("FBlog");
        Assert.Equal(("Ann", 1, "Ann"), (fb.Name, PlayerPrefs.GetInt("FBLOG"), PlayerPrefs.GetString("FBNAME")));
    }

    [Fact]
    public void PlayGames_SignsInSubmitsAndShowsTheLeaderboard()
    {
        Environment.SetEnvironmentVariable("GPLAY_USER", "ann.g");
        Launch();
        GPlayService gplay = Find<GPlayService>();
        InSettings("Glog");
        Assert.Equal("ann.g", gplay.gplayName);
        Play();
        EndRun(5);
        Run("click GameOverManager.OnButtonClick 2");
        // The submitted score of 5 is printed with the leaderboard id and the signed-in user; a
        // second toggle signs out.
        Assert.Contains("[PlayGames] leaderboard LEADERBOARD_ID_PLACEHOLDER: ann.g 5", Output);
        Run("click GameOverManager.OnButtonClick 4", "wait 1");
        InSettings("Glog");
        Assert.Equal(("Anonymous", false), (gplay.gplayName, PlayGamesPlatform.Instance.IsAuthenticated()));
    }

    [Fact]
    public void Banner_IsCreatedAtSessionStartShownAndRenewedWhenCleared()
    {
        Launch();
        Assert.True(Find<Ads>().IsBannerDisplay);
        Play();
        Assert.False(Find<Ads>().IsBannerDisplay);
        EndRun(0);
        // The banner is displayed on the menu, hidden when a run starts and shown again on game
        // over, and these are the only three banner lines printed.
        Assert.Equal(new[] { "[RevMob] banner shown", "[RevMob] banner hidden", "[RevMob] banner shown" }, Output.Split('\n').Where(l => l.StartsWith("[RevMob]")).Select(l => l.Trim()));
        Assert.True(Find<Ads>().IsBannerDisplay);
    }
}
