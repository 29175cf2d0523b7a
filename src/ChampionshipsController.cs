using UnityEngine;

/// <summary>
/// 锦标赛: one round of the tournament against the competitor. The round panel shows first and
/// starts play; the result goes to CSMatchCore and play returns to the bracket.
/// </summary>
public class ChampionshipsController : MultiModelController
{
    public Animator _roundPanel;

    /// <summary>
    /// 1, 2 or 3 for the quarterfinal, semifinal and final.
    /// </summary>
    public int Round
    {
        get { return (int)CSMatchCore.share.Status; }
    }

    void Awake()
    {
        GameController.share = this;
    }

    void Start()
    {
        base.Start();
        _gameTime = GlobalData.share.GetCurrentTouramentGameTime();
        HoopCore.share.SetPercent(100, 0, 0);
        InitData();
        _menuManager.OpenPanel(_roundPanel);
    }

    protected override void OnGameOver()
    {
        CSMatchCore.share.SetResult(_player.Score, _competitor.Score);
        GameSceneManager.share.GotoMainMenuScene(MenuType.CSMath);
    }
}
