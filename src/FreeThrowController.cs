/*
 * Runs a ball-count round shot from one fixed spot. Every ball is placed at _fixPoint facing
 * centre, whether after a start, a relive, a goal or a miss. Misses use up the supply set from
 * _ballCount; at zero, TimeOut leads to TimeOutDoSomething, which opens the extra menu, and Relive
 * resumes with the extra balls granted. GameOver reports the score, then settles task mode or pays
 * coins and shows the game-over panel.
 */
using UnityEngine;

/// <summary>
/// 罚篮模式
/// </summary>
public class FreeThrowController : SingleModelController
{
    /// <summary>
    /// The only shooting spot this mode uses.
    /// </summary>
    public ShootPoint _fixPoint;
    void Awake()
    {
        GameController.share = this;
    }

    void OnEnabel()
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
        _gameModel = GameModel.COUNT;
        HoopCore.share.SetPercent(75, 25, 0);
        StartGame();
    }

    public override void StartGame()
    {
        base.StartGame();
        LeftBall = _ballCount;
        _rewardCond.ResetCond();    
        _player.Reset();
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        Play();        
        GameSDKManager.share.UmengStartLv("freethrow_0");
    }

    public override void Relive(int extra)
    {
        _isTimeOut = false;
        LeftBall = extra;
        _player.ClearBalls();
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        Play();
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
    }

    public override void OnFail()
    {
        LeftBall--;
        // Checks the count after the decrement; reaching zero ends the round instead of placing
        // another ball.
        if (LeftBall == 0)
        {
            TimeOut();
        }
        else
        {
            _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        }
    }

    public override void BallShoot()
    {
        base.BallShoot();
    }

    public override void TimeOutDoSomething()
    {
        // Only opens the extra menu; _isTimeOut is left unchanged here and is set by GameOver once
        // the game-over panel is open.
        _menuManager.OpenPanel(_extraMenu);
    }

    public override void GameOver()
    {
        base.GameOver();
        GameSDKManager.share.UmengFinishLv("freethrow_0");
        GameSDKManager.share.UmengOnEventValue("score", "FreeThrow", _player.Score.ToString(), 1);
        // Task mode skips the coin reward and the panel; only an unfinished task reports failure.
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
