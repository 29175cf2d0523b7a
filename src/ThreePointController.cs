/*
 * Runs the timed three-point single mode. Five shots are taken from each of the _shootPoints in
 * turn. The round ends when time runs out or when the ball from the 25th shot resolves, whichever
 * comes first. Bonuses split 75 percent score and 25 percent time. Time-out here goes straight to
 * GameOver, with no extra menu.
 */
using UnityEngine;

public class ThreePointController : SingleModelController
{

    public ShootPoint[] _shootPoints;
    private int _pointIndex = 0;
    private int _ballShoot = 0;
    private bool _ballClear = false;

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

        // Rotation state is reset each round so the first ball starts at point 0.
        _pointIndex = 0;
        _ballShoot = 0;
        _ballClear = false;

        _rewardCond.ResetCond();

        _player.Reset();
        _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);

        Play();

        GameSDKManager.share.UmengStartLv("3pointgame_0");
    }

    public override void Relive(int extra)
    {
        _isTimeOut = false;
        LeftTime = extra;
        _player.ClearBalls();
        _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);

        Play();
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);

        // After the 25th shot, _pointIndex is 5, so this check must come before ResetBallPos,
        // which would otherwise read _shootPoints[5].
        if (_isTimeOut || _ballClear)
        {
            TimeOut();
        }
        else
        {
            _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);
        }
    }

    public override void OnFail()
    {
        if (_isTimeOut || _ballClear)
        {
            TimeOut();
        }
        else
        {
            _player.ResetBallPos(_shootPoints[_pointIndex], PositionDirection.CENTER);
        }
    }

    public override void BallShoot()
    {
        base.BallShoot();

        _ballShoot++;
        // Every fifth shot moves play to the next point. After shot 5 the next ball is placed at
        // point 1, and shot 25 marks the rotation done.
        if (_ballShoot == 5)
        {
            _ballShoot = 0;
            _pointIndex++;
            if (_pointIndex == 5)
            {
                _ballClear = true;
            }
        }
    }

    public override void TimeOutDoSomething()
    {
        _isTimeOut = true;
        // The round is scored at once here instead of opening the extra menu.
        GameOver();
    }

    public override void GameOver()
    {
        base.GameOver();
        GameSDKManager.share.UmengFinishLv("3pointgame_0");
        GameSDKManager.share.UmengOnEventValue("score", "3Point", _player.Score.ToString(), 1);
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
