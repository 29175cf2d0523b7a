/*
 * Runs the timed single mode from one shooting spot. A round lasts _gameTime seconds, and bonuses
 * split 75 percent score and 25 percent time. A ball still in flight when the clock reaches zero
 * is scored before TimeOut. After time-out the extra menu opens, from which Relive can restart the
 * clock with extra seconds.
 */
using UnityEngine;

public class TimeAttackController : SingleModelController
{

    void Awake()
    {
        GameController.share = this;
    }

    void OnEnable ()
    {
        base.OnEnable();
    }

    void OnDisable()
    {
        base.OnDisable();
    }

    // Use this for initialization
    void Start()
    {
        base.Start();

        _gameModel = GameModel.TIME;
        HoopCore.share.SetPercent(75, 0, 25);

        StartGame();
    }

    public override void StartGame()
    {
        base.StartGame();

        LeftTime = _gameTime;
        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos();

        Play();
        GameSDKManager.share.UmengStartLv("timeattack_0");
    }

    public override void Relive(int extra)
    {
        _isTimeOut = false;
        // Sets the clock to extra seconds; GameStarted restarts GameTimer after Play's countdown.
        LeftTime = extra;
        _player.ClearBalls();
        _player.ResetBallPos();

        Play();
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);

        // GameTimer skips TimeOut while a ball is in flight, so the landing ball ends the round
        // here after its score counts.
        if (_isTimeOut)
        {
            TimeOut();
        }
        else
        {
            _player.ResetBallPos();
        }
    }

    public override void OnFail()
    {
        if (_isTimeOut)
        {
            TimeOut();
        }
        else
        {
            _player.ResetBallPos();
        }
    }

    public override void TimeOutDoSomething()
    {
        _isTimeOut = true;
        _menuManager.OpenPanel(_extraMenu);
    }

    public override void GameOver()
    {
        base.GameOver();
        GameSDKManager.share.UmengFinishLv("timeattack_0");
        GameSDKManager.share.UmengOnEventValue("score", "TimeAttack", _player.Score.ToString(), 1);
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
