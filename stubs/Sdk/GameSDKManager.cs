// Stand-in for the game's SDK layer (rewarded video and interstitial ads, Umeng analytics, Facebook,
// Google Play Games). Nothing leaves the machine: calls print a line, no rewarded video is loaded
// unless a test's own call readies one, leaderboards keep each board's best score, and the Facebook
// friends are only those a test adds.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSDKManager : MonoBehaviour
{
    public static GameSDKManager share;

    private bool _videoReady;
    private readonly ArrayList _friends = new ArrayList();
    private readonly Dictionary<int, int> _leaderboards = new Dictionary<int, int>();

    void Awake()
    {
        share = this;
    }

    /// <summary>A test's own call: a rewarded video is loaded and ready.</summary>
    public void ReadyVideo()
    {
        _videoReady = true;
    }

    /// <summary>A test's own call: a Facebook friend with a score.</summary>
    public void AddFacebookFriend(string name, int score, string imageSource)
    {
        _friends.Add(new FacebookUserInfo { id = (_friends.Count + 1).ToString(), name = name, score = score, imageSource = imageSource });
    }

    public int GetLeaderboardBest(int board)
    {
        int best;
        return _leaderboards.TryGetValue(board, out best) ? best : 0;
    }

    public void CheckHasVideo()
    {
        Debug.Log("[SDK] video ready: " + _videoReady);
    }

    public bool HasVideo()
    {
        return _videoReady;
    }

    /// <summary>Plays the ready video and grants its reward; type 2 is a relive with extra.</summary>
    public void ShowVideo(int type, int extra)
    {
        if (!_videoReady)
            return;
        _videoReady = false;
        Debug.Log("[SDK] video shown: " + type);
        if (type == 2)
            GameController.share.Relive(extra);
    }

    public void ShowBanner(bool show)
    {
        Debug.Log("[SDK] banner: " + show);
    }

    public void ShowPauseInterstitial(int type)
    {
        Debug.Log("[SDK] interstitial: " + type);
    }

    public void UmengOnEventValue(string eventId, string key, string value, int count)
    {
        Debug.Log("[Umeng] event " + eventId + " " + key + "=" + value + " x" + count);
    }

    public void UmengStartLv(string level)
    {
        Debug.Log("[Umeng] start " + level);
    }

    public void UmengFinishLv(string level)
    {
        Debug.Log("[Umeng] finish " + level);
    }

    public void UmengFailLv(string level, string reason)
    {
        Debug.Log("[Umeng] fail " + level + " " + reason);
    }

    public void FacebookGetFriendsScore()
    {
        Debug.Log("[Facebook] friends' scores: " + _friends.Count);
    }

    public ArrayList GetFacebookRankList()
    {
        return new ArrayList(_friends);
    }

    public void FacebookLike()
    {
        Debug.Log("[Facebook] like");
    }

    public void FacebookShare()
    {
        Debug.Log("[Facebook] share");
    }

    public void GoogleLike()
    {
        Debug.Log("[Google] like");
    }

    public void GoogleShare()
    {
        Debug.Log("[Google] share");
    }

    public void GoogleLB()
    {
        Debug.Log("[Google] leaderboards");
    }

    /// <summary>Each board keeps its best score.</summary>
    public void googleUploadLB(int score, int board)
    {
        if (score > GetLeaderboardBest(board))
            _leaderboards[board] = score;
        Debug.Log("[Google] leaderboard " + board + ": " + score);
    }
}
