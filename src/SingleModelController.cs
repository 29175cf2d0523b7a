/*
 * Base for the single-play modes. Start spawns the player, and OnEnable subscribes to shot and
 * hoop-bonus events. Play runs a three-second countdown, and GameStarted then clears _isTimeOut so
 * Update drains energy and times bonus appearances. Each goal or miss flows through BallOnGoal or
 * BallOnFail into the subclass's OnGoal or OnFail and then into TaskChecking. The end of a round
 * goes through TimeOut, a one-second wait and the subclass's TimeOutDoSomething. Subclasses set
 * the game model and call StartGame after base Start.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Counts what a round earns in coins. ResetCond must run in each StartGame, or the previous
/// round's counts carry over.
/// </summary>
public class RewardCond
{
    public int score;
    public int clearGoals;
    public int hoopGoals;

    public RewardCond()
    {
    }

    public void ResetCond()
    {
        score = 0;
        clearGoals = 0;
        hoopGoals = 0;
    }

    public int GetReward()
    {
        // Integer division drops odd score points: score 25, 3 clear goals and 2 hoop goals give
        // 12 + 6 + 10 = 28.
        return (score / 2 + clearGoals * 2 + hoopGoals * 5);
    }
}

public class SingleModelController : GameController
{
    public SingleType _singleType;
    public GamePlayer _player;

    public Text _countDownText;

    public PlusScoreText _plusScoreText;

    public PanelManager _menuManager;

    public Animator _mainMenu; 

    public Animator _extraMenu;

    public Animator _gameOverMenu;

    public Animator _missionDisplay;

    public Animator _missionSucceed;

    public Animator _missionFailed;

    //计时模式的设置
    public int _gameTime = 60;
    public Text _timeText;
    protected int _leftTime;
    /// <summary>
    /// The setter refreshes the time text on every change, including the bonus seconds OnGoal adds
    /// and the zero TimeOut writes.
    /// </summary>
    protected int LeftTime { get { return _leftTime; } set { _leftTime = value; if (_timeText != null) _timeText.text = _leftTime.ToString(); } }

    //投球模式的设置
    public Text _ballText;
    public int _ballCount = 0;
    protected int _leftBall;
    protected int LeftBall { get { return _leftBall; } set { _leftBall = value; if (_ballText) _ballText.text = _leftBall.ToString(); } }

    protected int _curHoopBonusCond;
    protected int _curHoopBonusTimer;

    private float _energyUpdateTime;
    /// <summary>
    /// Added on each goal while the energy bonus is off; reaching exactly 100 turns on double
    /// score.
    /// </summary>
    public int _energyIncreaseAmp = 40;
    /// <summary>
    /// Each 0.1 second tick removes 0.1 times this value, so the default of 10 removes one point
    /// per tick, ten per second.
    /// </summary>
    public int _energyDecreaseAmp = 10;

    //娱乐模式设置
    protected TaskProfile _currentTask;
    protected bool _isTaskMode;
    protected bool _isTaskFinished;
    protected bool _bonusWillShow;
    protected bool _bonusWillHide;
    protected float _bonusUpdateTime;

    protected RewardCond _rewardCond;

    /// <summary>
    /// These subscriptions must stay paired with OnDisable, or a disabled controller keeps
    /// receiving shot and bonus events.
    /// </summary>
    protected void OnEnable()
    {
        ShootBase.EventOnGoal += BallOnGoal;
        ShootBase.EventOnFail += BallOnFail;
        ShootBase.EventShoot += OnShoot;
        HoopCore.EventBonusShow += HoopBonusShow;
    }

    protected void OnDisable()
    {
        ShootBase.EventOnGoal -= BallOnGoal;
        ShootBase.EventOnFail -= BallOnFail;
        ShootBase.EventShoot -= OnShoot;
        HoopCore.EventBonusShow -= HoopBonusShow;
    }

    // Use this for initialization
    protected new void Start()
    {
        base.Start();
        _singleType = GlobalData.share._singleType;

        _currentTask = TaskManager.share._currentTask;
        // Task mode is decided once, here, from whether TaskManager has a current task.
        _isTaskMode = _currentTask != null;

        // The player prefab is placed at the hoop's player point, so HoopCore.share must be set
        // before this Start runs.
        GameObject go = Instantiate(Resources.Load("Prefabs/Player", typeof(GameObject))) as GameObject;
        _player.shootor = go.GetComponent<ShootBase>();
        _player.shootor.transform.position = HoopCore.share.PlayerPosition;

        _player.InitBall();

        _rewardCond = new RewardCond();
    }

    public override void StartGame()
    {
        base.StartGame();

        // Stops any countdown, round timer or time-out wait left from the previous round.
        StopAllCoroutines();

        // Holding _isTimeOut true freezes Update's energy and bonus logic until the countdown
        // reaches GameStarted.
        _isTimeOut = true;

        // HideBonus raises the bonus event with false, which reaches HoopHide and draws a new
        // bonus delay.
        HoopCore.share.HideBonus();

        _bonusGetTip.gameObject.SetActive(false);
        _bonusActiveTip.gameObject.SetActive(false);
    }

    void Update()
    {
        if (_isTimeOut) return;
        EnergyUpdate();
        BonusUpdate();
    }

    void EnergyUpdate()
    {
        // Gathers frame time and acts once at least 0.1 seconds have built up. The leftover is
        // dropped, so ticks come no faster than every 0.1 seconds.
        if (_energyUpdateTime < 0.1f)
        {
            _energyUpdateTime += Time.deltaTime;
            return;
        }
        _energyUpdateTime = 0;

        if (_player.Energy > 0)
        {
            _player.Energy -= (0.1f * _energyDecreaseAmp);
            // Double score ends only when Energy reads exactly zero after a tick.
            if (_player.Energy == 0)
            {
                _player.ScoreFactor = 1;
                _player.EnergyBonus = false;
            }
        }
    }
   
    void BonusUpdate()
    {
        // The timer runs every frame, even while a bonus shows; hiding that bonus sets it back to
        // zero through HoopHide.
        _bonusUpdateTime += Time.deltaTime;

        if (!HoopCore.share.IsBonusShow)
        {
            if (_bonusUpdateTime >= _hoopBonusCond)
            {
                // The flag latches, so a bonus that falls due during a shot appears as soon as no
                // ball is in flight.
                _bonusWillShow = true;
            }

            if (_bonusWillShow && !_player.shootor.BallIsShooting)
            {
                _bonusUpdateTime = 0f;
                _bonusWillShow = false;
                HoopCore.share.ShowBonus();
            }
        }
    }

    public void Play()
    {
        // In task mode the mission panel opens instead, and no countdown is started here.
        if (_isTaskMode)
        {
            _menuManager.OpenPanel(_missionDisplay);
            return;
        }
        PlayImmediate();
    }

    public void PlayImmediate()
    {
        // Signals that play is not running before the countdown begins.
        GameController.EventGameStart(false);

        _menuManager.OpenPanel(_mainMenu);
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        //wait for Input to finish update.
        yield return new WaitForEndOfFrame();

        GameSoundController.share.PlayBegin();
        GameSDKManager.share.CheckHasVideo();
        _countDownText.transform.gameObject.SetActive(true);
        // Shows 3, 2 and 1, each followed by a wait of timeScale scaled seconds, which is about
        // one real second. After the third wait, time is 0 and play begins.
        int time = 3;
        while (true)
        {
            GameSoundController.share.PlayCountDown();
            _countDownText.text = time.ToString();
            time--;
            yield return new WaitForSeconds(Time.timeScale);

            if (time == 0)
            {
                _countDownText.transform.gameObject.SetActive(false);
                GameStarted();
                break;
            }
        }
    }

    void GameStarted()
    {
        GameController.EventGameStart(true);
        _isTimeOut = false;
        // Only TIME rounds run the one-second timer; COUNT rounds end through their subclass's
        // miss handling.
        if (_gameModel == GameModel.TIME)
            StartCoroutine(GameTimer());
    }

    IEnumerator GameTimer()
    {
        while (!_isTimeOut)
        {
            yield return new WaitForSeconds(1);
            if (_isTimeOut) break;
            LeftTime--;
            // The alert sounds on each tick while 1 to 5 seconds remain.
            if (LeftTime > 0 && LeftTime <= 5)
            {
                GameSoundController.share.PlayTimeAlert();
            }
            if (LeftTime <= 0)
            {
                GameSoundController.share.PlayEnd();
                _isTimeOut = true;
                // If a ball is still in flight, TimeOut is left to the subclass's OnGoal or
                // OnFail, which see _isTimeOut when that ball resolves.
                if (!_player.shootor.BallIsShooting)
                {
                    TimeOut();
                }
                break;
            }
        }
        yield return 0;
    }

    void BallOnGoal(GoalType type, ShootBase shootor)
    {
        // The combo counts this goal before OnGoal compares it with MaxCombs, and tasks are
        // checked only after all counters have moved.
        _combs++;
        OnGoal(type);
        TaskChecking();
    }

    void BallOnFail(ShootBase shootor)
    {
        // A miss breaks both the running combo and the clean-goal streak.
        _combs = 0;
        _player.ClearCombs = 0;
        OnFail();
        TaskChecking();
    }

    void OnShoot(ShootBase shootor)
    {
        // Shots is counted before the subclass hook, so the FailedShots task's Shots minus Goals
        // includes this shot.
        _player.Shots++;
        BallShoot();
    }

    public int GetScore()
    {
        return _player.Score;
    }

    public override void ResetHoopBonusCondition()
    {
        // The int overload excludes 8, so the next bonus waits 4 to 7 seconds of BonusUpdate time.
        _hoopBonusCond = Random.Range(4, 8);
    }

    public override void HoopHide()
    {
        ResetHoopBonusCondition();
        _bonusUpdateTime = 0;
    }

    public virtual void OnGoal(GoalType type)
    {
        _player.Goals++;
        int addScore = 0;
        if (type == GoalType.CLEAR)
        {
            _rewardCond.clearGoals++;
            _player.ClearGoals++;
            _player.ClearCombs++;
            // A clean goal scores 3, doubled while the energy bonus is on.
            addScore = 3 * _player.ScoreFactor;
        }
        else if (type == GoalType.HOOP)
        {
            _rewardCond.hoopGoals++;
            _player.HoopGoals++;
            HoopCore hoop = HoopCore.share;
            if (hoop.IsBonusShow)
            {
                if (hoop.BonusType == HoopBonusType.SCORE)
                {
                    // A score bonus adds its value to the base 2: value 4 with ScoreFactor 2 gives
                    // (2 + 4) * 2 = 12.
                    addScore = (2 + HoopCore.share.BonusValue) * _player.ScoreFactor;

                    // Maps values 2, 4 and 6 to slots 0, 1 and 2, which the Bonus_2P, Bonus_4P and
                    // Bonus_6P tasks read. Slots 3 and 4 hold the ball and time bonuses.
                    int index = HoopCore.share.BonusValue / 2 - 1;
                    index = Mathf.Clamp(index, 0, 2);
                    _player.hoopBonus[index]++;
                }
                else if (hoop.BonusType == HoopBonusType.BALL)
                {
                    addScore = 2 * _player.ScoreFactor;

                    // BALL and TIME bonuses add to the remaining balls or seconds through the
                    // setters, which refresh their texts.
                    LeftBall += (HoopCore.share.BonusValue);
                    _player.hoopBonus[3]++;
                }
                else if (hoop.BonusType == HoopBonusType.TIME)
                {
                    addScore = 2 * _player.ScoreFactor;

                    LeftTime += HoopCore.share.BonusValue;
                    _player.hoopBonus[4]++;
                }
                _bonusGetTip.SetActive(true);
                // Collecting a bonus hides it, and the hide event restarts the delay before the
                // next one.
                hoop.HideBonus();
            }
            else
            {
                addScore = 2 * _player.ScoreFactor;
            }
        }
        else
        {
            addScore = 2 * _player.ScoreFactor;
        }
        _player.Score += addScore;
        _rewardCond.score += addScore;

        string desc = string.Empty;
        if (type == GoalType.CLEAR)
        {
            desc = "PERFECT SHOT!";
        }
        // The goal type's integer value selects the text style here and the goal effect below.
        _plusScoreText.SetDesc(desc, (int)type);
        _plusScoreText.SetScore("+" + addScore.ToString() + " pts!", (int)type);
        _plusScoreText.gameObject.SetActive(true);

        if (!_player.EnergyBonus)
        {
            _player.Energy += _energyIncreaseAmp;
            // Double score starts only when Energy reads exactly 100 after the increase.
            if (_player.Energy == 100)
            {
                GameSoundController.share.PlayComboFire();
                _player.ScoreFactor = 2;
                _player.EnergyBonus = true;
            }
        }

        if (_combs > _player.MaxCombs)
        {
            _player.MaxCombs = _combs;
        }

        HoopCore.share.PlayGoalEffect((int)type);
    }

    public virtual void OnFail()
    {

    }

    //娱乐模式入口函数
    protected void TaskChecking()
    {
        // Outside task mode there is nothing to check.
        if (_currentTask == null)
        {
            return;
        }
        TaskTargetType targetType = _currentTask.targetType;
        int target = _currentTask.target;

        switch (targetType)
        {
            case TaskTargetType.ScoreAtLeast:
                if (_player.Score >= target)
                {
                    TaskFinished();
                }
                break;
            // Score never goes down, so passing the exact target fails the task at once.
            case TaskTargetType.ScoreExactly:
                if (_player.Score == target)
                {
                    TaskFinished();
                }
                else if (_player.Score > target)
                {
                    TaskFailed();
                }
                break;
            case TaskTargetType.Bonus:
                if (_player.HoopBonusCount >= target)
                {
                    TaskFinished();
                }
                break;
            case TaskTargetType.Bonus_2P:
                if (_player.hoopBonus[0] >= target)
                    TaskFinished();
                break;
            case TaskTargetType.Bonus_4P:
                if (_player.hoopBonus[1] >= target)
                    TaskFinished();
                break;
            case TaskTargetType.Bonus_6P:
                if (_player.hoopBonus[2] >= target)
                    TaskFinished();
                break;
            case TaskTargetType.Bonus_Ball:
                if (_player.hoopBonus[3] >= target)
                    TaskFinished();
                break;
            case TaskTargetType.Bonus_Time:
                if (_player.hoopBonus[4] >= target)
                    TaskFinished();
                break;
            case TaskTargetType.GoalsAtLeast:
                if (_player.Goals >= target)
                {
                    TaskFinished();
                }
                break;
            case TaskTargetType.ClearGoalsAtLeast:
                if (_player.ClearGoals >= target)
                {
                    TaskFinished();
                }
                break;
            case TaskTargetType.HoopGoals:
                if (_player.HoopGoals >= target)
                {
                    TaskFinished();
                }
                break;
            case TaskTargetType.MaxCombos:
                if (_player.MaxCombs >= target)
                {
                    TaskFinished();
                }
                break;
            case TaskTargetType.ClearCombos:
                if (_player.ClearCombs >= target)
                {
                    TaskFinished();
                }
                break;
            case TaskTargetType.FailedShots:
                // Misses are counted as shots without a goal, and reaching the target fails the
                // task.
                if (_player.Shots - _player.Goals >= target)
                {
                    TaskFailed();
                }
                break;
            default:
                break;
        }
    }

    protected void TaskFinished()
    {
        _isTaskFinished = true;
        _currentTask.Finished = true;
        // Stopping coroutines halts the round timer and countdown once the task is won.
        StopAllCoroutines();
        GameController.EventGameStart(false);
        _menuManager.OpenPanel(_missionSucceed);
    }

    protected void TaskFailed()
    {
        _isTaskFinished = false;
        StopAllCoroutines();
        GameController.EventGameStart(false);
        _menuManager.OpenPanel(_missionFailed);
    }

    public override void GameOver()
    {
        //add profile score
        int recordScore = GlobalData.share.GetSingleRecord(_singleType);
        // The stored record is replaced only by a higher score.
        if (_player.Score > recordScore)
        {
            GlobalData.share.SingleRecordFlush(_singleType, _player.Score);
        }

    }

    public virtual void TimeOut()
    {
        _isTimeOut = true;
        // Zeroing LeftTime also shows 0 in the time text when one is set.
        LeftTime = 0;
        StartCoroutine(TimeOutWait());
    }

    IEnumerator TimeOutWait()
    {
        // The one-second pause lets the last score text show before the tips are hidden and the
        // subclass decides what follows.
        yield return new WaitForSeconds(1);

        _bonusGetTip.gameObject.SetActive(false);
        
        _bonusActiveTip.gameObject.SetActive(false);

        _plusScoreText.gameObject.SetActive(false);

        TimeOutDoSomething();

    }

    public virtual void TimeOutDoSomething()
    {

    }

    public virtual void BallShoot()
    {

    }

    /// <summary>
    /// Bound to HoopCore.EventBonusShow. On show it turns on the active tip and plays a sound; on
    /// hide it restarts the bonus delay.
    /// </summary>
    void HoopBonusShow(bool isShow)
    {
        if (isShow)
        {
            _bonusActiveTip.SetActive(true);
            GameSoundController.share.HoopBonusShow();
        }
        else
        {
            HoopHide();
        }
    }

    public virtual int GetReward()
    {
        return _rewardCond.GetReward();
    }
}
