using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The tournament, added to the kept Global object on sign-up. Eight entrants, the player and seven
/// named opponents, play a knockout bracket; the player is always player1 of the first group.
/// </summary>
public class CSMatchCore : MonoBehaviour
{
    public static CSMatchCore share;

    private static string[] _opponentNames = { "Jack", "Mike", "Tony", "Leo", "Sam", "Max", "Ray" };

    private CSStatus _status = CSStatus.NONE;
    private List<CSMatchGroup> _groups = new List<CSMatchGroup>();

    public CSStatus Status
    {
        get { return _status; }
    }

    /// <summary>
    /// The groups of the current round; after the end, those of the last round played.
    /// </summary>
    public List<CSMatchGroup> Groups
    {
        get { return _groups; }
    }

    public CSMatchGroup PlayerGroup
    {
        get { return _groups[0]; }
    }

    void Awake()
    {
        share = this;

        List<PlayerInfo> players = new List<PlayerInfo>();
        players.Add(GlobalData.share.Player);
        foreach (string name in _opponentNames)
        {
            PlayerInfo opponent = new PlayerInfo();
            opponent.name = name;
            players.Add(opponent);
        }
        MakeGroups(players);
        _status = CSStatus.QUARTERFINAL;
    }

    private void MakeGroups(List<PlayerInfo> players)
    {
        _groups = new List<CSMatchGroup>();
        for (int i = 0; i < players.Count; i += 2)
        {
            CSMatchGroup group = new CSMatchGroup();
            group.player1 = players[i];
            group.player2 = players[i + 1];
            _groups.Add(group);
        }
    }

    /// <summary>
    /// Records the player's round; the other groups get random unequal scores. Winners meet in the
    /// next round. A loss or the final ends the tournament, and winning the final pays the prize.
    /// </summary>
    public void SetResult(int playerScore, int competitorScore)
    {
        PlayerGroup.score1 = playerScore;
        PlayerGroup.score2 = competitorScore;

        List<PlayerInfo> winners = new List<PlayerInfo>();
        foreach (CSMatchGroup group in _groups)
        {
            if (group != PlayerGroup)
            {
                // score2 skips score1's value, so the two never tie.
                group.score1 = Random.Range(10, 40);
                group.score2 = Random.Range(10, 39);
                if (group.score2 >= group.score1)
                    group.score2++;
            }
            winners.Add(group.score1 > group.score2 ? group.player1 : group.player2);
        }

        bool isPlayerWin = playerScore > competitorScore;
        if (!isPlayerWin || _status == CSStatus.FINAL)
        {
            if (isPlayerWin)
            {
                GlobalData.share.AddUserMoney(MoneyType.Coin, GlobalData.share.GetTouramentPrize(GlobalData.share.GameSceneID - 1));
            }
            _status = CSStatus.END;
            return;
        }

        MakeGroups(winners);
        _status++;
    }
}
