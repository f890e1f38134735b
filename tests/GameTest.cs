using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test runs the game from scene 0 through the host, on a clean engine with an empty prefs file
/// of its own, and fails when a script threw.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsPath = Path.GetTempFileName();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
        Environment.SetEnvironmentVariable("FB_USER", null);
        Environment.SetEnvironmentVariable("GPLAY_USER", null);
        Console.SetOut(output);
    }

    /// <summary>Saves the prefs, starts at scene 0 and waits for the menu.</summary>
    protected void Launch(params (string key, object value)[] prefs)
    {
        Engine.Reset();
        foreach ((string key, object value) in prefs)
        {
            if (value is int i) PlayerPrefs.SetInt(key, i);
            else if (value is float f) PlayerPrefs.SetFloat(key, f);
            else PlayerPrefs.SetString(key, (string)value);
        }
        PlayerPrefs.Save();
        Program.Start();
        Run("wait 2");
    }

    protected static void Run(params string[] lines)
    {
        foreach (string line in lines) Program.Run(line);
    }

    protected string Output { get { return output.ToString(); } }

    protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    protected static string Text(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

    protected static string[] Scenes
    {
        get { return Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name).ToArray(); }
    }

    protected static void Play() { Run("click MenuManager.OnButtonClick 0", "wait 2"); }

    /// <summary>Diamonds worth the score, then the end of the run as a wrong colour gives it, until the game-over screen.</summary>
    protected static void EndRun(int score)
    {
        if (score > 0) Find<ScoreManager>().UpdateScore(score, Vector3.zero);
        Find<GameManager>().EndGame();
        Run("wait 80");
    }

    /// <summary>Settings over the menu, one of its buttons, then closed.</summary>
    protected static void InSettings(string button) { Run("click MenuManager.OnButtonClick 1", "wait 1", "click SettingsManager." + button, "click SettingsManager.CloseMe", "wait 1"); }

    public void Dispose()
    {
        Console.SetOut(console);
        File.Delete(prefsPath);
        Assert.Empty(Engine.Errors);
    }
}
