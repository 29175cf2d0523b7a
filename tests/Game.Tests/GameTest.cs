using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own prefs file, a seeded Random and a fresh world with the example's scenes,
/// and drives them with the host's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    readonly string _prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", _prefs);
        Engine.Reset();
        UnityEngine.Random.InitState(7);
        Scenes.Register();
    }

    public void Dispose()
    {
        Engine.Reset();
        File.Delete(_prefs);
    }

    /// <summary>Starts the game as a launch does; with the tutorial done it opens the menu.</summary>
    protected void Launch(bool guideDone = true, int coins = 0, int cash = 0)
    {
        if (guideDone)
            PlayerPrefs.SetInt("New_Guide", 0);
        PlayerPrefs.SetInt("Coin_Count", coins);
        PlayerPrefs.SetInt("Cash_Count", cash);
        Engine.LoadScene("StartScene");
        Run("wait 0.1");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string c in commands)
            Host.Command(c);
    }

    protected static string Text(string path)
    {
        GameObject go = GameObject.Find(path);
        Assert.True(go != null, "no active object at " + path);
        return go.GetComponent<Text>().text;
    }

    protected static bool Shown(string path)
    {
        return GameObject.Find(path) != null;
    }

    protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    protected static AudioSource Music { get { return GameObject.Find("Global/Music").GetComponent<AudioSource>(); } }

    protected static int Coins { get { return PlayerPrefs.GetInt("Coin_Count"); } }
    protected static int Cash { get { return PlayerPrefs.GetInt("Cash_Count"); } }

    /// <summary>A shot: an upward drag of 40% of the screen.</summary>
    protected static void Shoot()
    {
        Run("drag 320 200 320 650");
    }

    protected static void NoErrors()
    {
        Assert.True(Engine.Errors.Count == 0, string.Join("\n", Engine.Errors));
    }
}
