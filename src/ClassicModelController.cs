using UnityEngine;

/// <summary>
/// 经典模式: a timed match against the competitor; the higher score wins the stage prize.
/// </summary>
public class ClassicModelController : MultiModelController
{
    public Animator _overPanel;

    void Awake()
    {
        GameController.share = this;
    }

    void Start()
    {
        base.Start();
        _gameTime = GlobalData.share.GetCurrentClassicGameTime();
        HoopCore.share.SetPercent(100, 0, 0);
        InitData();
        Play();
    }

    /// <summary>
    /// A tie never gets here, since TimeOut plays overtime on a tie. The entry fee was already
    /// taken by ClassicMatchPanel, so a win adds the whole prize.
    /// </summary>
    protected override void OnGameOver()
    {
        _isPlayerWin = _player.Score > _competitor.Score;
        if (_isPlayerWin)
        {
            GlobalData.share.AddUserMoney(MoneyType.Coin, GlobalData.share.GetClassicPrize(GlobalData.share.GameSceneID - 1));
        }
        _menuManager.OpenPanel(_overPanel);
    }
}
