using UnityEngine;
using System;

/// <summary>
/// Base of every mode controller: the shared controller, the game start event, the pause and
/// time-out state and the condition for the backboard bonus.
/// </summary>
public class GameController : MonoBehaviour
{
    public static GameController share;

    /// <summary>
    /// Starts with an empty handler so it can be called with no listeners.
    /// </summary>
    public static Action<bool> EventGameStart = (a) => { };

    public GameModel _gameModel;
    public GameObject _bonusGetTip;
    public GameObject _bonusActiveTip;

    protected bool _isTimeOut;
    protected bool _isPause;
    protected int _hoopBonusCond;
    protected int _combs;

    public bool IsPause
    {
        get { return _isPause; }
    }

    public bool IsTimeOut()
    {
        return _isTimeOut;
    }

    protected void Start()
    {
        ResetHoopBonusCondition();
    }

    public virtual void StartGame()
    {
        _combs = 0;
    }

    public virtual void GameOver()
    {
    }

    public virtual void Relive(int extra)
    {
    }

    /// <summary>
    /// Shots before the backboard bonus shows: 3 to 5, since the upper bound is excluded.
    /// </summary>
    public virtual void ResetHoopBonusCondition()
    {
        _hoopBonusCond = UnityEngine.Random.Range(3, 6);
    }

    public virtual void HoopHide()
    {
    }

    /// <summary>
    /// Stopping the time scale freezes the clock, the tweens and the balls until Resume.
    /// </summary>
    public void Pause()
    {
        _isPause = true;
        Time.timeScale = 0;
    }

    public void Resume()
    {
        _isPause = false;
        Time.timeScale = 1;
    }
}
