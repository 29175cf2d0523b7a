/*
 * Runs a ball-count round from the player's usual shooting position. StartGame resets the ball
 * supply to _ballCount, the reward condition and the player, then calls Play. Each miss uses up
 * one ball; at zero, TimeOut leads to TimeOutDoSomething, which opens the extra menu. Relive
 * resumes with the extra balls it is given. GameOver reports the score, then either settles task
 * mode or pays coins and shows the game-over panel.
 */
using UnityEngine;

/// <summary>
/// 街机模式
/// </summary>
public class ArcadeController : SingleModelController
{
    void Awake()
    {
        // Registers this mode as the shared controller reached through GameController.share.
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
        // The round begins as soon as the scene starts.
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
        GameSDKManager.share.UmengStartLv("arcade_0");
    }

    public override void Relive(int extra)
    {
        _isTimeOut = false;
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
        // Only misses use up balls here; with _ballCount of 1, the first miss takes the count to
        // zero and ends the round instead of placing another ball.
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
        // Marked as timed out while the extra menu is open; Relive clears the flag again.
        _isTimeOut = true;
        _menuManager.OpenPanel(_extraMenu);
    }

    public override void GameOver()
    {
        GameSDKManager.share.UmengFinishLv("arcade_0");
        GameSDKManager.share.UmengOnEventValue("score", "Arcade", _player.Score.ToString(), 1);
        base.GameOver();
        // Task mode skips the coin reward and the game-over panel, and only an unfinished task is
        // reported as failed.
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
