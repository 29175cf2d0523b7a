/*
 * Plays each single-player mode from the menu to its result panel and checks scores, rewards,
 * Coins, Cash and the best-score keys in PlayerPrefs. Enter takes the mode index 0 to 5, which the
 * tests use for Challenge, Arcade, Time Attack, Not Miss, Free Throw and Three Point. Shots
 * repeats a drag with the given contacts injected in order. In Arcade and Time Attack a clean goal
 * scores 3 and a shot off the board scores 2. The waits cover intros, offers and result panels.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The six single-player modes from the menu's Single_Player panel to their results.</summary>
public class SingleModeTests : GameTest
{
    /// <summary>From the menu into mode <paramref name="type"/>'s court, past the loading screen.</summary>
    static void Enter(int type)
    {
        // The 5 s wait covers the load and the loading screen, and most tests then wait 2.5 s more
        // before the first shot.
        Run("click Canvas/Main/Single", "click Canvas/Single_Player/Play_" + type, "wait 5");
    }

    /// <summary>
    /// Each contact is sent as its own hit after the drag, so order matters: Board then Goal is a
    /// shot off the board.
    /// </summary>
    static void Shots(int n, params string[] contacts)
    {
        for (int i = 0; i < n; i++)
        {
            Shoot();
            foreach (string c in contacts)
                Run("hit player " + c);
            Run("wait 1.5");
        }
    }

    static string Sprite(string path)
    {
        return GameObject.Find(path).GetComponent<Image>().sprite.name;
    }

    static float ShooterAngle()
    {
        // Reads the y rotation of the first ShootTest found. Free Throw keeps it at 0, and Three
        // Point turns it from 300 to 330.
        return Engine.FindObjectsOfType<ShootTest>()[0].transform.rotation.eulerAngles.y;
    }

    [Fact]
    public void ChallengeWinsLevelOneAndPlaysOnToTheNext()
    {
        Launch();
        Enter(0);
        // A fresh Challenge opens on its result panel at level 1 with a target of 6.
        Assert.Equal("1", Text("Canvas/Challenge/Result/Level"));
        Assert.Equal("6", Text("Canvas/Challenge/Result/Cards/TargetCard(Clone)/Score"));
        Run("click Canvas/Challenge/Result/Buttons/Menu1/Play", "wait 3.5");
        Assert.Equal("6", Text("Canvas/Challenge/Main/TargetPanel/Target"));
        // Two clean goals make 6, which meets the target, and the 28 s wait runs out the 30 s
        // clock.
        Shots(2, "Goal");
        Run("wait 28");
        Assert.Equal("Success", Sprite("Canvas/Challenge/Result/Title"));
        // The level 1 win pays 7 coins and stores the best score, 6, under SR_Challenge.
        Assert.Equal("7", Text("Canvas/Challenge/Result/Reward"));
        Assert.Equal(7, Coins);
        Assert.Equal(6, PlayerPrefs.GetInt("SR_Challenge"));
        Run("wait 3");
        // 3 s later the panel moves on to level 2 and marks its card New.
        Assert.Equal("2", Text("Canvas/Challenge/Result/Level"));
        Assert.True(Shown("Canvas/Challenge/Result/Cards/TargetCard(Clone)/New"));
        Run("click Canvas/Challenge/Result/Buttons/Menu4/Play", "wait 3.5");
        Assert.Equal("10", Text("Canvas/Challenge/Main/TargetPanel/Target"));
        Assert.Equal("30", Text("Canvas/Challenge/Main/TimePanel/Time"));
        // CD_Level stays 0 after winning level 1, while the level 4 win in the relive test stores
        // 4.
        Assert.Equal(0, PlayerPrefs.GetInt("CD_Level"));
        NoErrors();
    }

    [Fact]
    public void ArcadeBallsRunOutIntoExtraBallsThenGameOver()
    {
        // 5 cash is enough for one purchase of extra balls: 5 - 2 = 3.
        Launch(cash: 5);
        Enter(1);
        Run("wait 2.5");
        // A clean goal (3) and a shot off the board (2) make 5. The five misses then use up the
        // balls and bring the offer.
        Shots(1, "Goal");
        Shots(1, "Board", "Goal");
        Shots(5, "Floor");
        Assert.Equal("Extra Ball", Text("Canvas/Arcade/Extra/Title"));
        Run("click Canvas/Arcade/Extra/Use", "wait 4");
        Assert.Equal(3, Cash);
        Assert.Equal("3", Text("Canvas/Arcade/Main/BallPanel/Balls"));
        Shots(3, "Floor");
        Run("click Canvas/Arcade/Extra/No");
        // 10 shots with 2 goals give 20%. ClearGoals counts only the clean goal, and MaxCombos
        // counts the two goals in a row.
        Assert.Equal("5", Text("Canvas/Arcade/GameOver/Score"));
        Assert.Equal("5", Text("Canvas/Arcade/GameOver/Best"));
        Assert.Equal("10", Text("Canvas/Arcade/GameOver/Shots"));
        Assert.Equal("2", Text("Canvas/Arcade/GameOver/Goals"));
        Assert.Equal("1", Text("Canvas/Arcade/GameOver/ClearGoals"));
        Assert.Equal("20%", Text("Canvas/Arcade/GameOver/Rate"));
        Assert.Equal("2", Text("Canvas/Arcade/GameOver/MaxCombos"));
        Assert.Equal("9", Text("Canvas/Arcade/GameOver/Reward"));
        Assert.Equal(9, Coins);
        Assert.Equal(5, PlayerPrefs.GetInt("SR_Arcade"));
        NoErrors();
    }

    [Fact]
    public void TimeAttackAlertsTheLastSecondsOffersExtraTimeThenShowsItsResult()
    {
        Launch(cash: 5);
        Enter(2);
        Run("wait 2.5");
        Shots(1, "Goal");
        // After 25 s the clock shows 3. The next 4.5 s runs it out and plays the time alert five
        // times.
        Run("wait 25");
        Assert.Equal("3", Text("Canvas/TimeAttack/Main/TimePanel/Time"));
        Run("wait 4.5");
        GameSoundController sound = GameSoundController.share;
        // Counts the alert clip among the clips the sound controller's AudioSource has played.
        Assert.Equal(5, sound.GetComponent<AudioSource>().played.Count(p => p.Key == sound.timeAlert));
        Assert.Equal("+10 Sec", Text("Canvas/TimeAttack/Extra/Extra"));
        // Use adds 10 s, shown on the clock after 3.5 s. The 11 s wait runs the clock out again,
        // and No declines the second offer.
        Run("click Canvas/TimeAttack/Extra/Use", "wait 3.5");
        Assert.Equal("10", Text("Canvas/TimeAttack/Main/TimePanel/Time"));
        Run("wait 11", "click Canvas/TimeAttack/Extra/No");
        Assert.Equal("3", Text("Canvas/TimeAttack/Result/Score"));
        Assert.Equal("3", Text("Canvas/TimeAttack/Result/Best"));
        Assert.Equal("100%", Text("Canvas/TimeAttack/Result/Rate"));
        // One clean goal gives a score of 3, a rate of 100% and 3 coins.
        Assert.Equal(3, Coins);
        Assert.Equal(3, PlayerPrefs.GetInt("SR_Attack"));
        NoErrors();
    }

    [Fact]
    public void NotMissAndFreeThrowEndOnTheirOwnResults()
    {
        Launch();
        Enter(3);
        Run("wait 2.5");
        Shots(1, "Goal");
        // The third miss ends Not Miss: 1 goal in 4 shots is 25%.
        Shots(3, "Floor");
        Run("click Canvas/NotMiss/Extra/No");
        Assert.Equal("3", Text("Canvas/NotMiss/Result/Score"));
        Assert.Equal("25%", Text("Canvas/NotMiss/Result/Rate"));
        Run("click Canvas/NotMiss/Result/Buttons/Menu/Home", "wait 5");
        Enter(4);
        Run("wait 2.5");
        // Free Throw starts with 5 balls and the shooter at 0 degrees, and the angle stays the
        // same after a goal.
        Assert.Equal("5", Text("Canvas/FreeThrow/Main/BallPanel/Balls"));
        Assert.Equal(0f, ShooterAngle());
        // A ring contact before the goal scores 2, and 1 + 5 shots make the 6 in the result.
        Shots(1, "Ring", "Goal");
        Assert.Equal(0f, ShooterAngle());
        Shots(5, "Floor");
        Run("click Canvas/FreeThrow/Extra/No");
        Assert.Equal("2", Text("Canvas/FreeThrow/Result/Score"));
        Assert.Equal("6", Text("Canvas/FreeThrow/Result/Shots"));
        // 3 coins come from Not Miss and 1 from Free Throw.
        Assert.Equal(3 + 1, Coins);
        NoErrors();
    }

    [Fact]
    public void ThreePointEndsAfterTwentyFiveBallsOrAtTimeUpWithNoOffer()
    {
        Launch();
        Enter(5);
        Run("wait 2.5");
        // The shooter starts at 300 degrees and turns to 330 after five goals. The check compares
        // to one decimal place.
        Assert.Equal(300f, ShooterAngle(), 1);
        Shots(5, "Goal");
        Assert.Equal(330f, ShooterAngle(), 1);
        // The 20 misses bring the total to 25 balls, which ends the mode, and the five goals made
        // 18 points.
        Shots(20, "Floor");
        Assert.Equal("18", Text("Canvas/ThreePoint/Result/Score"));
        Assert.Equal("25", Text("Canvas/ThreePoint/Result/Shots"));
        Assert.Equal(18, PlayerPrefs.GetInt("SR_ThreePoint"));
        Run("wait 3");
        // The coins arrive 3 s after the result: 18 / 2 + 5 * 2 = 19.
        Assert.Equal(18 / 2 + 5 * 2, Coins);
        Assert.True(Shown("Canvas/ThreePoint/Result"));
        // Restart, then 65 s with no shots: time runs out and the result shows with no Extra
        // offer.
        Run("click Canvas/ThreePoint/Result/Buttons/Menu/Restart", "wait 65");
        Assert.False(Shown("Canvas/ThreePoint/Extra"));
        Assert.Equal("0", Text("Canvas/ThreePoint/Result/Score"));
        NoErrors();
    }

    [Fact]
    public void PauseStopsTheClockAndContinueReplayHomeAct()
    {
        Launch();
        Enter(2);
        Run("wait 2.5");
        Shots(1, "Goal");
        Run("click Canvas/TimeAttack/Main/Pause");
        // After one goal, Pause shows a score of 3, 1 goal and 100%, and the clock stays the same
        // for 3 s.
        Assert.Equal("3", Text("Canvas/TimeAttack/Pause/Score"));
        Assert.Equal("1", Text("Canvas/TimeAttack/Pause/Goals"));
        Assert.Equal("100%", Text("Canvas/TimeAttack/Pause/Rate"));
        string time = Text("Canvas/TimeAttack/Main/TimePanel/Time");
        Run("wait 3");
        Assert.Equal(time, Text("Canvas/TimeAttack/Main/TimePanel/Time"));
        Run("click Canvas/TimeAttack/Pause/Continue", "wait 2");
        Assert.False(Shown("Canvas/TimeAttack/Pause"));
        // Continue starts the clock again, and 2 s later it reads 2 less than when paused.
        Assert.Equal(int.Parse(time) - 2, int.Parse(Text("Canvas/TimeAttack/Main/TimePanel/Time")));
        // Replay resets the score to 0 and the clock to 30.
        Run("click Canvas/TimeAttack/Main/Pause", "click Canvas/TimeAttack/Pause/Replay", "wait 3.5");
        Assert.Equal("0", Text("Canvas/TimeAttack/Main/PlayerScore"));
        Assert.Equal("30", Text("Canvas/TimeAttack/Main/TimePanel/Time"));
        Run("click Canvas/TimeAttack/Main/Pause", "click Canvas/TimeAttack/Pause/Home", "wait 5");
        Assert.Equal("MenuScene", Scene);
        NoErrors();
    }

    [Fact]
    public void ChallengeReliveNeedsCashAndProgressIsKeptAtEveryFifthLevel()
    {
        // Saved progress of level 3 with 15 points makes Challenge open at level 4.
        PlayerPrefs.SetInt("CD_Level", 3);
        PlayerPrefs.SetInt("CD_Score", 15);
        Launch();
        Enter(0);
        Assert.Equal("4", Text("Canvas/Challenge/Result/Level"));
        // Level 4 is started and no shots are taken for 34 s, so it fails.
        Run("click Canvas/Challenge/Result/Buttons/Menu2/Play", "wait 34");
        Assert.Equal("Failed", Sprite("Canvas/Challenge/Result/Title"));
        // With no cash, Retry opens the cash shop. With 5 cash it costs 2, leaving 3, and restarts
        // with 30 s.
        Run("wait 2", "click Canvas/Challenge/Result/Buttons/Menu3/Retry");
        Assert.True(Shown("Canvas/Shop/Panel_Cash"));
        Assert.Equal(0, Cash);
        PlayerPrefs.SetInt("Cash_Count", 5);
        Run("click Canvas/Challenge/Result/Buttons/Menu3/Retry", "wait 3.5");
        Assert.Equal(3, Cash);
        Assert.Equal("30", Text("Canvas/Challenge/Main/TimePanel/Time"));
        // Two clean goals win level 4, so CD_Level becomes 4 and CD_Score becomes 15 + 6 = 21.
        Shots(2, "Goal");
        Run("wait 28");
        Assert.Equal(4, PlayerPrefs.GetInt("CD_Level"));
        Assert.Equal(21, PlayerPrefs.GetInt("CD_Score"));
        Run("wait 3", "click Canvas/Challenge/Result/Buttons/Menu4/Home", "wait 5");
        Enter(0);
        // The saved 4 makes the next entry open at level 5. Reset clears CD_Level to 0 and shows
        // level 1.
        Assert.Equal("5", Text("Canvas/Challenge/Result/Level"));
        Run("click Canvas/Challenge/Result/Buttons/Menu2/Reset");
        Assert.Equal(0, PlayerPrefs.GetInt("CD_Level"));
        Assert.Equal("1", Text("Canvas/Challenge/Result/Level"));
        NoErrors();
    }

    [Fact]
    public void ExtraOfferWithTooLittleCashOpensTheShopThenLapsesIntoGameOver()
    {
        // 1 cash is too little for extra balls, so Use opens the cash shop and leaves the cash at
        // 1.
        Launch(cash: 1);
        Enter(1);
        Run("wait 2.5");
        Shots(5, "Floor");
        Run("click Canvas/Arcade/Extra/Use");
        Assert.True(Shown("Canvas/Shop/Panel_Cash"));
        Assert.Equal(1, Cash);
        Run("wait 2");
        // The offer's countdown keeps running behind the shop: 2 s in, the bar is partly drained,
        // and 3 s later it lapses into Game Over with a score of 0.
        float fill = GameObject.Find("Canvas/Arcade/Extra/Progress").GetComponent<Image>().fillAmount;
        Assert.InRange(fill, 0.1f, 0.9f);
        Run("wait 3");
        Assert.False(Shown("Canvas/Arcade/Extra"));
        Assert.Equal("0", Text("Canvas/Arcade/GameOver/Score"));
        NoErrors();
    }
}
