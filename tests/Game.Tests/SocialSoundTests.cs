/*
 * Drives the menu's social dialogs and single-mode rounds through scripted clicks, waits and
 * contacts. It then checks the results in the captured log, the rank rows, the stored leaderboard
 * best and the music and sound sources. Every log message goes into one static list that each test
 * instance empties, so assertions see only the messages of the running test. Sound and Cell read
 * components by scene path.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The Facebook and Google dialogs with the SDK stand-in, the single-mode leaderboards, and the
/// music and sound controllers on the kept Global object.
/// </summary>
public class SocialSoundTests : GameTest
{
    /// <summary>
    /// Static so that the one handler added in the static constructor keeps filling it; all tests
    /// of the class share it.
    /// </summary>
    static readonly List<string> Log = new List<string>();

    static SocialSoundTests()
    {
        // Added once per type instead of per test, so handlers do not pile up as test instances
        // are created.
        Application.logMessageReceived += (text, stack, type) => Log.Add(text);
    }

    public SocialSoundTests()
    {
        // xUnit builds a new instance for each test, so clearing here starts every test with an
        // empty log.
        Log.Clear();
    }

    /// <summary>
    /// Looked up on each access instead of cached, so it reads whatever Global/Sound object exists
    /// at that moment.
    /// </summary>
    static AudioSource Sound { get { return GameObject.Find("Global/Sound").GetComponent<AudioSource>(); } }

    static string Cell(Transform row, string name)
    {
        // Throws if the row has no child with this name or that child has no Text component.
        return row.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    [Fact]
    public void FacebookRankListsFriendsHighestFirst()
    {
        Launch();
        GameSDKManager.share.AddFacebookFriend("Ann", 10, "http://ann");
        GameSDKManager.share.AddFacebookFriend("Bob", 30, "http://bob");
        GameSDKManager.share.AddFacebookFriend("Cy", 20, "http://cy");
        Run("click Canvas/Main/Facebook", "click Canvas/Facebook/Like", "click Canvas/Facebook/Share",
            "click Canvas/Facebook/Rank", "wait 0.1");

        Assert.Contains("[Facebook] friends' scores: 3", Log);
        Assert.Contains("[Facebook] like", Log);
        Assert.Contains("[Facebook] share", Log);
        // Rank closes the Facebook dialog behind the rank list, unlike the Google dialog, which
        // stays open after its buttons.
        Assert.False(Shown("Canvas/Facebook"));
        Transform content = GameObject.Find("Canvas/Facebook_Rank/Content").transform;
        Assert.Equal(3, content.childCount);
        // Children are read in hierarchy order, which checks the sort: friends added with 10, 30
        // and 20 must come out as Bob 30, Cy 20 and Ann 10, ranked 1 to 3.
        string[] rows = Enumerable.Range(0, 3).Select(i => content.GetChild(i))
            .Select(row => Cell(row, "Rank") + " " + Cell(row, "Name") + " " + Cell(row, "Score")).ToArray();
        Assert.Equal(new[] { "1 Bob 30", "2 Cy 20", "3 Ann 10" }, rows);

        Run("click Canvas/Facebook_Rank/Close", "click Canvas/Main/Facebook", "click Canvas/Facebook/Close");
        Assert.False(Shown("Canvas/Facebook_Rank"));
        Assert.False(Shown("Canvas/Facebook"));
        NoErrors();
    }

    [Fact]
    public void GoogleButtonsCallTheSdkAndStayOpen()
    {
        Launch();
        Run("click Canvas/Main/Google", "click Canvas/Google/Like", "click Canvas/Google/Share", "click Canvas/Google/Rank");

        // Only the [Google] lines are compared, in click order, so other log output cannot affect
        // the check.
        Assert.Equal(new[] { "[Google] like", "[Google] share", "[Google] leaderboards" }, Log.Where(l => l.StartsWith("[Google]")));
        Assert.True(Shown("Canvas/Google"));
        Run("click Canvas/Google/Close");
        Assert.False(Shown("Canvas/Google"));
        NoErrors();
    }

    /// <summary>
    /// Not miss (board 3) with 3 balls: a clean goal then three misses end a round of 3, which is
    /// uploaded; a replayed round of 0 is no new best, so the board and the record keep 3.
    /// </summary>
    [Fact]
    public void NewSingleBestIsUploadedAndTheBoardKeepsTheBest()
    {
        Launch();
        Run("click Canvas/Main/Single", "click Canvas/Single_Player/Play_3", "wait 5");
        // One goal then three floor hits gives a round of 3, which becomes the stored leaderboard
        // best.
        PlayNotMiss(1);
        Assert.Equal(3, GameSDKManager.share.GetLeaderboardBest((int)SingleType.NOT_MISS));

        Run("click Canvas/NotMiss/Result/Buttons/Menu/Restart");
        // A round with no goals scores 0, below the stored 3, so the result shows 0 against a best
        // of 3.
        PlayNotMiss(0);
        Assert.Equal("0", Text("Canvas/NotMiss/Result/Score"));
        Assert.Equal("3", Text("Canvas/NotMiss/Result/Best"));
        Assert.Equal(3, GameSDKManager.share.GetLeaderboardBest((int)SingleType.NOT_MISS));
        // Exactly one upload line in the log proves the second round uploaded nothing.
        Assert.Single(Log, l => l.StartsWith("[Google] leaderboard"));
        NoErrors();
    }

    static void PlayNotMiss(int goals)
    {
        Run("wait 4");
        // Takes goals + 3 shots: the first `goals` hit Goal and the last three hit Floor, so goals
        // = 1 gives Goal, Floor, Floor, Floor.
        for (int i = 0; i < goals + 3; i++)
        {
            Shoot();
            Run(i < goals ? "hit player Goal" : "hit player Floor", "wait 1.5");
        }
        // Answers No on the Extra panel before the result is read.
        Run("wait 1", "click Canvas/NotMiss/Extra/No", "wait 1");
    }

    [Fact]
    public void MusicFadesBetweenMenuGameAndSearching()
    {
        Launch(coins: 100);
        Run("wait 1");
        Assert.Equal("OutGame", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.Equal(1f, Music.volume);

        Run("click Canvas/Main/Single", "click Canvas/Single_Player/Play_1", "wait 1");
        // Compared to three decimals because the value is reached by fading.
        Assert.Equal(0.2f, Music.volume, 3);
        Assert.True(Music.isPlaying);
        // One entry in played means entering the game lowered the volume without starting the clip
        // again.
        Assert.Single(Music.played);

        Run("wait 4", "click Canvas/Arcade/Main/Pause", "click Canvas/Arcade/Pause/Home", "wait 1");
        Assert.Equal(1f, Music.volume);
        // Back in the menu the volume returns to 1 with still only one start recorded.
        Assert.Single(Music.played);

        Run("click Canvas/Main/Classic", "click Canvas/Classic_Select/PageView/Content/Page0", "wait 1");
        Assert.True(Shown("Canvas/Classic_Match"));
        // The classic match search switches to the Searching clip at full volume.
        Assert.Equal("Searching", Music.clip.name);
        Assert.True(Music.isPlaying);
        Assert.Equal(1f, Music.volume);
        NoErrors();
    }

    [Fact]
    public void MusicStaysPausedWhileOff()
    {
        // Set before Launch so the value is already stored when the game starts.
        PlayerPrefs.SetInt("Music", 0);
        Launch();
        Run("wait 1");
        Assert.Equal("OutGame", Music.clip.name);
        // The clip is assigned but not playing.
        Assert.False(Music.isPlaying);
        NoErrors();
    }

    [Fact]
    public void SoundEffectsAreSilentWhileAudioOff()
    {
        PlayerPrefs.SetInt("Audio", 0);
        Launch();
        Run("click Canvas/Main/Single", "click Canvas/Single_Player/Play_1", "wait 9");
        // Effects are still played, as FightBegin shows, but each entry pairs a clip (Key) with
        // the volume it was played at (Value), and every volume is 0.
        Assert.Contains(Sound.played, p => p.Key.name == "FightBegin");
        Assert.All(Sound.played, p => Assert.Equal(0f, p.Value));
        NoErrors();
    }
}
