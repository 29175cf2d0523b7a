/*
 * Plays missions through the host and checks the list rows, the mission panels inside each mode
 * and the PlayerPrefs keys kept per mission id. Mission_N reads True once mission N is completed,
 * and Mission_GetBonus_N reads True once its reward is claimed or skipped. Claimed writes those
 * keys directly so a test can start further down the list. The helpers need Launch to have opened
 * the menu, and the top row of the list to be the first unclaimed mission.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Missions: the list, playing one to success or failure, claiming and skipping.</summary>
public class MissionTests : GameTest
{
    /// <summary>
    /// All rows are clones with the same name, and the tests rely on this path reaching the top
    /// row.
    /// </summary>
    const string Row = "Canvas/Missions/Scroll/Content/TaskItem(Clone)/";

    /// <summary>
    /// Writing the claimed flag moves the list past these missions without playing them.
    /// </summary>
    static void Claimed(params int[] ids)
    {
        foreach (int id in ids)
            PlayerPrefs.SetString("Mission_GetBonus_" + id, "True");
    }

    /// <summary>Goes from the first row of the Missions panel into the mode and through its briefing.</summary>
    static void PlayFirstRow(string mode)
    {
        // Go loads the mission's mode in 5 s. Play on the briefing then starts it, and after 4.5 s
        // the court is in live play.
        Run("click Canvas/Main/Missions", "click " + Row + "Unfinished/Go", "wait 5",
            "click Canvas/" + mode + "/MissionDisplay/Play", "wait 4.5");
    }

    /// <summary>
    /// Each shot is a drag with one injected contact: Floor is a miss and Goal a score.
    /// </summary>
    static void Shots(string contact, int count)
    {
        for (int i = 0; i < count; i++)
        {
            Shoot();
            Run("hit player " + contact, "wait 1.5");
        }
    }

    /// <summary>
    /// Content's children are the row clones in list order.
    /// </summary>
    static Transform ListRow(int index)
    {
        return GameObject.Find("Canvas/Missions/Scroll/Content").transform.GetChild(index);
    }

    static string RowText(int index, string child)
    {
        return ListRow(index).Find(child).GetComponent<Text>().text;
    }

    [Fact]
    public void ListShowsFirstPageWithAnUnclaimedMission()
    {
        // With missions 1 to 6 claimed, the list opens on missions 7 to 12. Mission 8 is completed
        // but unclaimed, so row 1 shows Finished.
        Claimed(1, 2, 3, 4, 5, 6);
        PlayerPrefs.SetString("Mission_8", "True");
        Launch();
        Run("click Canvas/Main/Missions");

        Assert.Equal(6, GameObject.Find("Canvas/Missions/Scroll/Content").transform.childCount);
        for (int i = 0; i < 6; i++)
            Assert.Equal("Mission " + (7 + i), RowText(i, "Title"));
        // Mission 7 pays 80 coins, and mission 8 pays 4 cash.
        Assert.Equal("FAILED SHOOT NOT MORE THAN <color=#c3ff55>2</color> TIMES IN ARCADE MODE", RowText(0, "Desc"));
        Assert.Equal("80", RowText(0, "BonusCount"));
        Assert.Equal("Coin", ListRow(0).Find("Bonus").GetComponent<Image>().sprite.name);
        Assert.True(ListRow(0).Find("Unfinished").gameObject.activeSelf);
        Assert.False(ListRow(0).Find("Finished").gameObject.activeSelf);
        Assert.Equal("4", RowText(1, "BonusCount"));
        Assert.Equal("Cash", ListRow(1).Find("Bonus").GetComponent<Image>().sprite.name);
        Assert.False(ListRow(1).Find("Unfinished").gameObject.activeSelf);
        Assert.True(ListRow(1).Find("Finished").gameObject.activeSelf);
        NoErrors();
    }

    [Fact]
    public void GoSucceedThenClaimPaysTheCoinBonus()
    {
        Launch();
        // Go on mission 1 opens Arcade in S1 with its briefing: score at least 10 for 50 coins.
        Run("click Canvas/Main/Missions", "click " + Row + "Unfinished/Go", "wait 5");
        Assert.Equal("S1", Scene);
        Assert.Equal("SCORE AT LEAST <color=#c3ff55>10</color> POINTS IN ARCADE MODE", Text("Canvas/Arcade/MissionDisplay/Desc"));
        Assert.Equal("50", Text("Canvas/Arcade/MissionDisplay/Reward"));

        Run("click Canvas/Arcade/MissionDisplay/Play", "wait 4.5");
        Assert.True(Shown("Canvas/Arcade/Main"));
        // Four clean goals at 3 points each make 12, which passes 10 and completes the mission
        // during play.
        Shots("Goal", 4);
        Assert.Equal("+50", Text("Canvas/Arcade/MissionSucceed/Reward"));
        Assert.Equal("True", PlayerPrefs.GetString("Mission_1"));

        // GoTask returns to the list with mission 1 marked Finished. Get pays 50 and the list
        // moves on to mission 2.
        Run("click Canvas/Arcade/MissionSucceed/GoTask", "wait 0.5");
        Assert.Equal("MenuScene", Scene);
        Assert.Equal("Mission 1", Text(Row + "Title"));
        Run("click " + Row + "Finished/Get");
        Assert.Equal(50, Coins);
        Assert.Equal("Mission 2", Text(Row + "Title"));
        NoErrors();
    }

    [Fact]
    public void OvershotMissionFailsThenRetryAndSkip()
    {
        // With missions 1 and 2 claimed, the top row is mission 3: exactly 5 points in Not Miss.
        Claimed(1, 2);
        Launch(coins: 100);
        PlayFirstRow("NotMiss");
        // Two goals make 6, which passes 5, so the mission fails during play.
        Shots("Goal", 2);
        Assert.True(Shown("Canvas/NotMiss/MissionFailed"));
        Assert.Equal("EXACTLY SCORE <color=#c3ff55>5</color> POINTS IN NOT MISS MODE", Text("Canvas/NotMiss/MissionFailed/Desc"));
        Assert.Equal("30", Text("Canvas/NotMiss/MissionFailed/SkipCost"));

        // Retry shows the briefing again, and the next Play restarts the score at 0.
        Run("click Canvas/NotMiss/MissionFailed/Retry");
        Assert.True(Shown("Canvas/NotMiss/MissionDisplay"));
        Assert.False(Shown("Canvas/NotMiss/MissionFailed"));
        Run("click Canvas/NotMiss/MissionDisplay/Play", "wait 4.5");
        Assert.Equal("0", Text("Canvas/NotMiss/Main/PlayerScore"));
        Shots("Goal", 2);

        // Skip charges the cost of 30 and pays the reward of 60 together: 100 - 30 + 60 = 130. It
        // also marks mission 3 as claimed.
        Run("click Canvas/NotMiss/MissionFailed/Skip", "wait 0.5");
        Assert.Equal(100 - 30 + 60, Coins);
        Assert.Equal("True", PlayerPrefs.GetString("Mission_GetBonus_3"));
        Assert.Equal("Mission 4", Text(Row + "Title"));
        NoErrors();
    }

    [Fact]
    public void SkipFromListAsksThenPaysOnlyWithEnoughCoins()
    {
        // 10 coins is less than mission 1's skip cost of 20.
        Launch(coins: 10);
        Run("click Canvas/Main/Missions", "click " + Row + "Unfinished/Skip");
        Assert.Contains(">20<", Text("Canvas/Missions/ConfirmDialog(Clone)/Content"));

        // Without enough coins, Confirm opens the gold shop and keeps the dialog open so it can be
        // confirmed again.
        Run("click Canvas/Missions/ConfirmDialog(Clone)/Confirm");
        Assert.True(Shown("Canvas/Shop/Panel_Gold"));
        Assert.True(Shown("Canvas/Missions/ConfirmDialog(Clone)"));
        Assert.Equal(10, Coins);
        Assert.Equal("Mission 1", Text(Row + "Title"));

        Run("click Canvas/Shop/Close");
        // Coins are raised directly while the dialog stays open, so the next Confirm charges 20:
        // 100 - 20 = 80.
        PlayerPrefs.SetInt("Coin_Count", 100);
        Run("click Canvas/Missions/ConfirmDialog(Clone)/Confirm", "wait 0.1");
        Assert.Equal(80, Coins);
        Assert.False(Shown("Canvas/Missions/ConfirmDialog(Clone)"));
        Assert.Equal("True", PlayerPrefs.GetString("Mission_GetBonus_1"));
        Assert.Equal("Mission 2", Text(Row + "Title"));
        NoErrors();
    }

    [Fact]
    public void MissionFailsOnTooManyMissesAndWhenTheGameEnds()
    {
        // Too many misses: mission 7 allows fewer than 2; a skip with too few coins does nothing.
        Claimed(1, 2, 3, 4, 5, 6);
        Launch(coins: 10);
        PlayFirstRow("Arcade");
        Shots("Floor", 2);
        Assert.True(Shown("Canvas/Arcade/MissionFailed"));
        Run("click Canvas/Arcade/MissionFailed/Skip");
        Assert.True(Shown("Canvas/Arcade/MissionFailed"));
        Assert.Equal(10, Coins);
        Run("click Canvas/Arcade/MissionFailed/Home", "wait 0.5");
        Assert.Equal("MenuScene", Scene);
        Assert.True(Shown("Canvas/Main"));
        // Reading with a default of False passes only if mission 7's claimed flag was never set to
        // True.
        Assert.Equal("False", PlayerPrefs.GetString("Mission_GetBonus_7", "False"));

        // The game ends first: mission 9 wants a backboard bonus in not miss; three misses end it.
        Claimed(7, 8);
        PlayFirstRow("NotMiss");
        // The third miss ends Not Miss and brings the Extra offer. Saying No ends the game before
        // any bonus, so mission 9 fails and stays unset.
        Shots("Floor", 3);
        Assert.True(Shown("Canvas/NotMiss/Extra"));
        Run("click Canvas/NotMiss/Extra/No");
        Assert.True(Shown("Canvas/NotMiss/MissionFailed"));
        Assert.Equal("False", PlayerPrefs.GetString("Mission_9", "False"));
        NoErrors();
    }
}
