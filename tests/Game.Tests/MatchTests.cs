/*
 * Drives the classic 1-v-1 and tournament flows with the host's commands and checks coins, the
 * active scene and panel texts after each step. StartClassic and PlayMatch are shared helpers.
 * StartClassic needs Launch to have opened the menu first, and PlayMatch needs a court that is
 * already in live play. Each test launches with a coin count chosen so each fee and prize can be
 * traced as plain subtraction and addition on Coins, which reads the balance back from
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The classic 1-v-1 match (stage 1: fee 50, prize 100, 30 s) and the tournament (stage 1: fee 100,
/// 30 s rounds), played from the menu through the court and back.
/// </summary>
public class MatchTests : GameTest
{
    /// <summary>
    /// Stage pages are Page0 to Page4 under this prefix, and tests add child paths such as
    /// Front/Fee or Front/Info.
    /// </summary>
    const string Classic = "Canvas/Classic_Select/PageView/Content/";
    /// <summary>
    /// The bracket's Match_N rows, medals and the Play and End buttons are all looked up under this
    /// prefix.
    /// </summary>
    const string Bracket = "Canvas/CS_Match/Bracket/";

    /// <summary>The text of a page's back side, which is hidden.</summary>
    static string BackText(string page)
    {
        // Text and Shown go through GameObject.Find, which reports only active objects, so the
        // hidden back side is reached by walking down from the Canvas with transform.Find.
        return GameObject.Find("Canvas").transform.Find("Classic_Select/PageView/Content/" + page + "/Back/Desc").GetComponent<Text>().text;
    }

    /// <summary>Chooses classic stage 1 and waits through the search, the pot and the loading into the court.</summary>
    static void StartClassic()
    {
        // Page0 is stage 1. The 12 s wait has to carry the flow all the way into the court scene,
        // which the next assert checks.
        Run("click Canvas/Main/Classic", "click " + Classic + "Page0", "wait 12");
        Assert.Equal("S1", Scene);
        // This is the same 3 s pause that ClassicMatch_TakesTheFee waits in S1 before its first
        // shot.
        Run("wait 3");
    }

    /// <summary>Plays one 30 s round or match: the player's goals, then the competitor's last ball misses at time up.</summary>
    static void PlayMatch(int playerGoals, int competitorGoals)
    {
        // Each player goal is a drag shot, an injected Goal contact and 1.5 s for the ball to
        // settle.
        for (int i = 0; i < playerGoals; i++)
        {
            Shoot();
            Run("hit player Goal", "wait 1.5");
        }
        for (int i = 0; i < competitorGoals; i++)
            Run("wait 3", "hit competitor Goal");
        // The 30 s wait runs the clock out. The competitor's last ball then lands on the floor,
        // and 2 s lets the Over panel appear.
        Run("wait 30", "hit competitor Floor", "wait 2");
    }

    [Fact]
    public void ClassicStages_ShowTheTables_AndTooFewCoinsOpenTheGoldShop()
    {
        // 150 coins covers the fees of stages 1 and 2 (50 and 100) but not stage 3 (200).
        Launch(coins: 150);
        Run("click Canvas/Main/Classic", "wait 0.5");

        // Fees double per stage, and the prize is twice the fee. For example, stage 3 has a fee of
        // 200, a prize of 400 and 45 seconds.
        int[] fees = { 50, 100, 200, 400, 800 };
        int[] times = { 30, 40, 45, 50, 60 };
        for (int i = 0; i < 5; i++)
        {
            Assert.Equal(fees[i].ToString(), Text(Classic + "Page" + i + "/Front/Fee"));
            Assert.Equal((2 * fees[i]).ToString(), Text(Classic + "Page" + i + "/Front/Prize"));
            Assert.Contains(" " + times[i] + " seconds", BackText("Page" + i));
        }

        // Page2 costs 200, which is more than the 150 on hand, so the gold shop opens and the
        // balance stays the same.
        Run("click " + Classic + "Page2", "wait 1");
        Assert.True(Shown("Canvas/Shop/Panel_Gold"));
        Assert.False(Shown("Canvas/Classic_Match"));
        Assert.Equal(150, Coins);
        NoErrors();
    }

    [Fact]
    public void StagePages_InfoShowsTheBack_AndASwipeOrATapTurnsItToTheFront()
    {
        // The balance is checked again at the end to show that none of the taps below started a
        // match.
        Launch(coins: 100);
        Run("click Canvas/Main/Classic", "wait 0.5", "click " + Classic + "Page0/Front/Info", "wait 0.5");
        Assert.Equal("Player who scores the most points in 30 seconds wins.", Text(Classic + "Page0/Back/Desc"));
        Assert.False(Shown(Classic + "Page0/Front"));

        // A 400 px leftward drag moves the pager one page, to x = -640, and Page0 turns back to
        // its front.
        Run("drag 500 600 100 600", "wait 0.5");
        Assert.Equal(-640f, GameObject.Find(Classic.TrimEnd('/')).transform.localPosition.x);
        Assert.True(Shown(Classic + "Page0/Front"));

        // Tapping Page1 while its back side shows turns the page over instead of choosing the
        // stage, so no match panel opens and no fee is taken.
        Run("click " + Classic + "Page1/Front/Info", "wait 0.5", "click " + Classic + "Page1", "wait 0.5");
        Assert.True(Shown(Classic + "Page1/Front"));
        Assert.False(Shown("Canvas/Classic_Match"));
        Assert.Equal(100, Coins);
        NoErrors();
    }

    [Fact]
    public void ClassicMatch_TakesTheFee_AndAWinAddsThePrize()
    {
        // The trace is 120 - 50 fee = 70, then 70 + 100 prize = 170 after the win.
        Launch(coins: 120);
        Run("click Canvas/Main/Classic", "click " + Classic + "Page0", "wait 1");
        Assert.True(Shown("Canvas/Classic_Match/Matcher"));
        // The fee has been charged 8 s in, and by 13 s the scene is the court.
        Run("wait 7");
        Assert.Equal(70, Coins);
        Run("wait 5");
        Assert.Equal("S1", Scene);

        Run("wait 3");
        // The test keeps missing until HoopCore shows a bonus. It then reads the bonus value so
        // the expected score holds for any value.
        while (!HoopCore.share.IsBonusShow)
        {
            Shoot();
            Run("hit player Floor", "wait 1.5");
        }
        int bonus = HoopCore.share.BonusValue;
        Shoot();
        // A shot off the board and into the goal scores 2 plus the bonus. A bonus of 1 gives 3.
        Run("hit player Board", "hit player Goal");
        Assert.Equal((2 + bonus).ToString(), Text("Canvas/Classic/Main/PlayerScore"));
        Run("wait 1.5");
        // One more clean goal adds 3, so the final score is 2 + bonus + 3 against 0.
        PlayMatch(1, 0);
        Assert.True(Shown("Canvas/Classic/Over"));
        Assert.Equal((2 + bonus + 3).ToString(), Text("Canvas/Classic/Over/Player/Score"));
        Assert.Equal("0", Text("Canvas/Classic/Over/Competitor/Score"));
        Assert.Equal(170, Coins);
        Run("wait 4");
        // The Fee field shows the 100 prize only after a further 4 s.
        Assert.Equal("100", Text("Canvas/Classic/Over/Player/Fee"));

        // Replay goes back to the stage pages; it does not start a new match.
        Run("click Canvas/Classic/Over/Replay");
        Assert.True(Shown("Canvas/Classic_Select"));
        NoErrors();
    }

    [Fact]
    public void ClassicMatch_ATieGoesToOvertime_AndALossAddsNothing()
    {
        // 100 - 50 leaves 50, and the balance stays at 50 after the loss.
        Launch(coins: 100);
        StartClassic();
        Assert.Equal(50, Coins);

        // 0-0 at time up, with the competitor's ball still in the air: the waiting panel.
        Run("wait 30");
        Assert.True(Shown("Canvas/Classic/Waiting"));
        Run("hit competitor Floor");
        Assert.False(Shown("Canvas/Classic/Waiting"));
        Assert.False(Shown("Canvas/Classic/Over"));
        // A 0-0 tie goes to an overtime of 10 s.
        Assert.Equal("10", Text("Canvas/Classic/Main/Time"));

        // In overtime the competitor scores 3. The clock runs out during the 8 s wait, and the
        // last ball's floor hit ends the match 0-3.
        Run("wait 3", "hit competitor Goal", "wait 8", "hit competitor Floor", "wait 2");
        Assert.True(Shown("Canvas/Classic/Over"));
        Assert.Equal("0", Text("Canvas/Classic/Over/Player/Score"));
        Assert.Equal("3", Text("Canvas/Classic/Over/Competitor/Score"));
        Assert.Equal(50, Coins);

        Run("click Canvas/Classic/Over/Home");
        Assert.True(Shown("Canvas/Main"));
        NoErrors();
    }

    [Fact]
    public void TournamentSignUp_TakesTheFeeAndDrawsEight_AndTooFewCoinsOpenTheGoldShop()
    {
        // The name is set before Launch so the draw can put the player in the first slot.
        PlayerPrefs.SetString("User_Name", "Ann");
        // Page2's fee is more than 250, so the gold shop opens. Page1's fee is 200 and leaves 50.
        Launch(coins: 250);
        Run("click Canvas/Main/Tournament", "click Canvas/CS_Select/PageView/Content/Page2", "wait 1");
        Assert.True(Shown("Canvas/Shop/Panel_Gold"));
        Assert.False(Shown("Canvas/CS_Match"));
        Assert.Equal(250, Coins);

        Run("click Canvas/Shop/Close", "click Canvas/CS_Select/PageView/Content/Page1", "wait 1");
        Assert.True(Shown("Canvas/CS_Match/Search/Matcher"));
        // The Searching clip plays while the draw runs and changes to OutGame 3 s later, once the
        // bracket is filled.
        Assert.Equal("Searching", Music.clip.name);
        Assert.Equal(50, Coins);
        Run("wait 3");
        Assert.Equal("OutGame", Music.clip.name);
        Assert.Equal("Ann", Text(Bracket + "Match_0/Name1"));
        // All eight names across the four first-round matches must be different.
        var names = new System.Collections.Generic.HashSet<string>();
        for (int i = 0; i < 4; i++)
        {
            names.Add(Text(Bracket + "Match_" + i + "/Name1"));
            names.Add(Text(Bracket + "Match_" + i + "/Name2"));
        }
        Assert.Equal(8, names.Count);
        Assert.False(Shown(Bracket + "End"));

        // Play loads court S2, where a banner names the round.
        Run("click " + Bracket + "Play", "wait 5");
        Assert.Equal("S2", Scene);
        Assert.Equal("Round 1", Text("Canvas/Championships/Round/Round"));
        NoErrors();
    }

    [Fact]
    public void TournamentRounds_WinnersMoveOn_AndTheFinalPaysFourTimesTheFee()
    {
        PlayerPrefs.SetString("User_Name", "Ann");
        // 100 coins is exactly stage 1's fee, so the balance stays 0 until the final pays out.
        Launch(coins: 100);
        Run("click Canvas/Main/Tournament", "click Canvas/CS_Select/PageView/Content/Page0", "wait 4");
        Assert.Equal(0, Coins);

        string[] rounds = { "Round 1", "Round 2", "Round 3" };
        // This is the number of matches left after rounds 1 and 2. The last row must show and the
        // next index must not exist.
        int[] groups = { 2, 1 };
        for (int r = 0; r < 3; r++)
        {
            // Each round is Play, 5 s to the banner, 5 s more to live play, then a single winning
            // goal.
            Run("click " + Bracket + "Play", "wait 5");
            Assert.Equal(rounds[r], Text("Canvas/Championships/Round/Round"));
            Run("wait 5");
            PlayMatch(1, 0);
            // After each round the game is back in MenuScene with the bracket, and the player
            // stays in Match_0/Name1.
            Assert.Equal("MenuScene", Scene);
            Assert.Equal("Ann", Text(Bracket + "Match_0/Name1"));
            if (r < 2)
            {
                Assert.True(Shown(Bracket + "Match_" + (groups[r] - 1)));
                Assert.False(Shown(Bracket + "Match_" + groups[r]));
                if (r == 0)
                    Assert.Contains(Text(Bracket + "Match_0/Name2"), new[] { "Mike", "Tony" });
            }
        }
        // The final pays four times the 100 fee: 0 + 400 = 400.
        Assert.Equal(400, Coins);
        Assert.True(Shown(Bracket + "Match_0/Medal1"));
        Assert.False(Shown(Bracket + "Play"));
        NoErrors();
    }

    [Fact]
    public void TournamentRounds_ALossEnds_AndEndingLetsANewOneStart()
    {
        // 300 - 100 leaves 200, and a first-round loss adds nothing.
        Launch(coins: 300);
        Run("click Canvas/Main/Tournament", "click Canvas/CS_Select/PageView/Content/Page0", "wait 4");
        // The 10 s wait covers the banner and the start, which the winning test takes in two 5 s
        // steps.
        Run("click " + Bracket + "Play", "wait 10");
        PlayMatch(0, 1);
        Assert.Equal("MenuScene", Scene);
        Assert.Equal(200, Coins);
        Assert.True(Shown(Bracket + "Match_0/Medal2"));
        Assert.False(Shown(Bracket + "Play"));

        // End closes the tournament: the CSMatchCore singleton is cleared and the main menu shows.
        Run("click " + Bracket + "End", "wait 0.1");
        Assert.True(CSMatchCore.share == null);
        Assert.True(Shown("Canvas/Main"));

        // A new sign-up is free to start and charges the fee again: 200 - 100 = 100.
        Run("click Canvas/Main/Tournament", "click Canvas/CS_Select/PageView/Content/Page0", "wait 1");
        Assert.True(Shown("Canvas/CS_Match/Search/Matcher"));
        Assert.Equal(100, Coins);
        NoErrors();
    }
}
