/*
 * Runs the ball-count single mode. The player starts with _ballCount balls and only misses use one
 * up. Every hoop bonus is a score bonus, because SetPercent gives score all 100 percent. The last
 * miss calls TimeOut, which after a second opens the extra menu; Relive can hand back more balls
 * from there.
 */
using UnityEngine;

public class NotMissController : SingleModelController
{

    void Awake()
    {
        GameController.share = this;
    }

    void OnEnabel ()
    {
        OnEnable();
    }

    void OnDisabale()
    {
        OnDisable();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();

        // COUNT keeps GameStarted from starting the round timer, so the round ends only through
        // misses.
        _gameModel = GameModel.COUNT;
        HoopCore.share.SetPercent(100, 0, 0);

        StartGame();
    }

    public override void StartGame()
    {
        base.StartGame();

        LeftBall = _ballCount;
        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos();

        Play();

        GameSDKManager.share.UmengStartLv("notmiss_0");
    }

    public override void Relive(int extra)
    {
        _isTimeOut = false;
        // Sets the remaining count to extra rather than adding to it.
        LeftBall = extra;
        _player.ClearBalls();
        _player.ResetBallPos();

        Play();
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);

        _player.ResetBallPos();
    }

    public override void OnFail()
    {
        LeftBall--;
        if (_leftBall == 0)
        {
            TimeOut();
        }
        else
        {
            _player.ResetBallPos();
        }
    }

    public override void BallShoot()
    {
        base.BallShoot();
    }

    public override void TimeOutDoSomething()
    {
        _isTimeOut = true;
        _menuManager.OpenPanel(_extraMenu);
    }

    public override void GameOver()
    {
        base.GameOver();
        GameSDKManager.share.UmengFinishLv("notmiss_0");
        GameSDKManager.share.UmengOnEventValue("score", "NotMiss", _player.Score.ToString(), 1);
        if (_isTaskMode)
        {
            if (!_isTaskFinished)
            {
                TaskFailed();
            }
            return;
        }

        GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());
        _menuManager.OpenPanel(_gameOverMenu);
        _isTimeOut = true;
    }
}
