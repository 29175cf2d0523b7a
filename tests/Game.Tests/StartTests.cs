/*
 * Starts the game with or without the tutorial done and drives the loading screen, the tutorial
 * steps and single-mode shooting by scripted clicks, drags, waits and player contacts. The
 * tutorial tests follow the tip text from step to step. They tap the tip layer to go on, score
 * with ShootAndScore, and check the rewards in coins, cash and the New_Guide preference. The
 * shooting test reads the HUD texts and the controller's player counters to pin down the points
 * per kind of contact, the energy-bar multiplier and the hoop bonus.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Launch, the loading screen, the tutorial and shooting (issue 4).</summary>
public class StartTests : GameTest
{
    /// <summary>
    /// Root of the tutorial tip panel; the guide text, ball icons, skip button and confirm dialog
    /// sit under it.
    /// </summary>
    const string Tip = "Canvas/NewGuide/Tip";

    [Fact]
    public void FirstLaunchLoadsTheTutorialInS3()
    {
        Launch(guideDone: false);
        // With the tutorial not done, the game first stops in the loading scene, which moves on to
        // S3 within the five seconds waited below.
        Assert.Equal("LoadingScene", Scene);
        Run("wait 5");
        Assert.Equal("S3", Scene);
        Assert.True(Shown(Tip));
        NoErrors();
    }

    [Fact]
    public void LaterLaunchOpensTheMainMenu()
    {
        Launch();
        // With the tutorial done, launch goes straight to the menu.
        Assert.Equal("MenuScene", Scene);
        foreach (string button in new[] { "Single", "Missions", "Classic", "Tournament", "Facebook", "Google" })
            Assert.True(Shown("Canvas/Main/" + button));
        NoErrors();
    }

    [Fact]
    public void LoadingCountsToHundredThenShowsTheNextSceneWithInGameMusic()
    {
        // Loads StartScene directly instead of using Launch, so each frame of the loading screen
        // can be stepped and read.
        Engine.LoadScene("StartScene");
        Engine.Step();
        List<int> shown = new List<int>();
        while (Scene == "LoadingScene")
        {
            // The label ends in a percent sign, which is trimmed before parsing, so "42%" reads as
            // 42.
            shown.Add(int.Parse(Text("Canvas/Loading/Progress").TrimEnd('%')));
            Engine.Step();
        }
        Assert.Equal(0, shown[0]);
        Assert.Equal(100, shown[shown.Count - 1]);
        // Each frame rises by 0 or 1, so the count passes through every value from 0 to 100
        // without a jump.
        for (int i = 1; i < shown.Count; i++)
            Assert.InRange(shown[i] - shown[i - 1], 0, 1);
        Assert.Equal("S3", Scene);
        Assert.True(Music.isPlaying);
        Assert.Equal("OutGame", Music.clip.name);
        // The quieter in-game level of 0.2 is in use while the clip is still OutGame.
        Assert.Equal(0.2f, Music.volume);
        NoErrors();
    }

    /// <summary>Taps on after the typed tip has shown.</summary>
    static void TapOn()
    {
        // The first wait lets the typed tip finish before the tap, and the second lets the next
        // step appear after it.
        Run("wait 1.5", "click " + Tip + "/Layer", "wait 1.2");
    }

    static void ShootAndScore(params string[] contacts)
    {
        Shoot();
        foreach (string tag in contacts)
            Run("hit player " + tag);
        // Every extra contact comes before the Goal contact, and the 1.8 s wait gives the game
        // time to count the shot before the caller reads the score.
        Run("hit player Goal", "wait 1.8");
    }

    [Fact]
    public void TutorialTeachesTheShotsAndPaysItsBonus()
    {
        Launch(guideDone: false, coins: 10, cash: 1);
        Run("wait 5");
        TapOn();
        Assert.Equal("Press your finger at the ball! THEN swing the ball straight forward!", Text(Tip + "/Guide"));
        // A vertical drag completes the first instruction, and the tip moves on to the aiming
        // step.
        Run("drag 320 200 320 560", "wait 1.2");
        Assert.Equal("Adjust the angle and strength , then release!", Text(Tip + "/Guide"));

        ShootAndScore();
        // A clean goal with no other contact is worth 3.
        Assert.Equal("3", Text("Canvas/NewGuide/Main/PlayerScore"));
        Run("wait 1");
        Assert.Equal("Well done! You already know how to shoot, let's shoot 3 baskets!", Text(Tip + "/Guide"));
        TapOn();
        for (int i = 0; i < 3; i++)
        {
            // Each ball icon is gray until its shot scores; only the first two are checked for
            // white after their goal.
            Assert.Equal(Color.gray, GameObject.Find(Tip + "/BallPanel/Ball" + i).GetComponent<Image>().color);
            ShootAndScore();
            if (i < 2)
                Assert.Equal(Color.white, GameObject.Find(Tip + "/BallPanel/Ball" + i).GetComponent<Image>().color);
        }
        Run("wait 1");
        Assert.Equal("Good job! Let's try to get a backboard bonus!", Text(Tip + "/Guide"));
        TapOn();
        // After the tap the backboard bonus is showing, and the board contact below earns it.
        Assert.True(HoopCore.share.IsBonusShow);
        ShootAndScore("Board");

        Assert.Equal("100", Text("Canvas/NewGuide/Reward/Coin"));
        Assert.Equal("5", Text("Canvas/NewGuide/Reward/Cash"));
        // 10 starting coins plus 100 gives 110; 1 cash plus 5 gives 6.
        Assert.Equal(110, Coins);
        Assert.Equal(6, Cash);
        // A read default of 1 means the 0 here must have been written.
        Assert.Equal(0, PlayerPrefs.GetInt("New_Guide", 1));
        Run("click Canvas/NewGuide/Reward/Home", "wait 0.1");
        Assert.Equal("MenuScene", Scene);
        Assert.True(Shown("Canvas/Main/Single"));
        NoErrors();
    }

    [Fact]
    public void TutorialMissSendsBackToTheDragStep()
    {
        Launch(guideDone: false);
        Run("wait 5");
        TapOn();
        Run("drag 320 200 320 560", "wait 1.2");
        Shoot();
        // A floor miss sends the guide back to its first instruction.
        Run("hit player Floor", "wait 1.5");
        Assert.Equal("Press your finger at the ball! THEN swing the ball straight forward!", Text(Tip + "/Guide"));
        NoErrors();
    }

    [Fact]
    public void TutorialSkipAsksPausesAndLeavesWithoutReward()
    {
        Launch(guideDone: false, coins: 10);
        Run("wait 5", "click " + Tip + "/Skip");
        // Unity names an object made from a prefab with the (Clone) suffix, hence this path.
        string dialog = Tip + "/ConfirmDialog(Clone)";
        Assert.Equal("Are you sure to skip the guide and can't get the new guide bonus?", Text(dialog + "/Content"));
        // The game is paused while the confirm dialog is open.
        Assert.Equal(0f, Time.timeScale);
        Run("click " + dialog + "/Cancel");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown(dialog));

        Run("click " + Tip + "/Skip", "click " + dialog + "/Confirm");
        Assert.Equal("MenuScene", Scene);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0, PlayerPrefs.GetInt("New_Guide", 1));
        // Coins stay at 10 because skipping pays no reward.
        Assert.Equal(10, Coins);
        NoErrors();
    }

    const string Hud = "Canvas/Arcade/Main/";

    [Fact]
    public void ShootingScoresByContactsAndTheFullEnergyBarDoubles()
    {
        Launch();
        Run("click Canvas/Main/Single", "click Canvas/Single_Player/Play_1", "wait 5", "wait 1");
        Shoot();
        Run("hit player Goal");
        // This goal contact does not change the score, and neither does the one after the shorter
        // drag below.
        Assert.Equal("0", Text(Hud + "PlayerScore"));
        Run("wait 3", "drag 320 200 320 400", "hit player Goal");
        Assert.Equal("0", Text(Hud + "PlayerScore"));

        ShootAndScore();
        Assert.Equal("3", Text(Hud + "PlayerScore"));
        ShootAndScore("Ring");
        Assert.Equal("5", Text(Hud + "PlayerScore"));
        Shoot();
        // A Floor contact before Goal earns nothing, and balls drop to 4.
        Run("hit player Floor", "hit player Goal", "wait 1.8");
        Assert.Equal("5", Text(Hud + "PlayerScore"));
        Assert.Equal("4", Text(Hud + "BallPanel/Balls"));

        // Counts the two goals scored so far (3 and then 5 points).
        int goals = 2;
        // Clean goals are scored until the factor leaves x1; InRange fails if the bar needs more
        // than four extra goals to fill.
        while (Text(Hud + "PlayerEnergy/Factor") == "x1")
        {
            ShootAndScore();
            Assert.InRange(++goals, 3, 6);
        }
        int score = int.Parse(Text(Hud + "PlayerScore"));
        ShootAndScore();
        // With the bar full a clean goal is doubled, so 3 becomes 6.
        Assert.Equal(score + 6, int.Parse(Text(Hud + "PlayerScore")));
        score += 6;
        // After 11 seconds the multiplier is back to x1.
        Run("wait 11");
        Assert.Equal("x1", Text(Hud + "PlayerEnergy/Factor"));

        while (!HoopCore.share.IsBonusShow)
            Run("wait 0.5");
        int value = HoopCore.share.BonusValue;
        HoopBonusType type = HoopCore.share.BonusType;
        Shoot();
        Run("hit player Board", "hit player Goal");
        // A board contact is worth 2, like Ring. For example, a score of 20 with a SCORE bonus of
        // 5 expects 27, while a BALL bonus raises the balls from 4 to 5.
        Assert.Equal(score + 2 + (type == HoopBonusType.SCORE ? value : 0), int.Parse(Text(Hud + "PlayerScore")));
        Assert.Equal(type == HoopBonusType.BALL ? "5" : "4", Text(Hud + "BallPanel/Balls"));
        SingleModelController arcade = (SingleModelController)GameController.share;
        Assert.Equal(goals + 3, arcade._player.Shots);
        // Goals are the two early ones, the loop goals, and the two after the loop, which is goals
        // + 2.
        Assert.Equal(goals + 2, arcade._player.Goals);
        // The floor miss resets the streak, so the longest run is the loop goals plus the two
        // after them, which equals goals.
        Assert.Equal(goals, arcade._player.MaxCombs);
        NoErrors();
    }
}
