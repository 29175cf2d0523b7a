/*
 * Runs a timed head-to-head round between the local player and a competitor who share one hoop,
 * each with a shooter spawned from a prefab in Start. Play opens the main menu and counts down
 * 3-2-1, then StartGame starts a one-second timer. Ball events from ShootBase are routed to
 * whichever player owns the shooter. Goals score by type and ScoreFactor, charge energy toward a
 * doubled factor that Update drains again, and move that player to the next shoot point; misses
 * keep the same spot. When time runs out, TimeOut waits for balls in flight, plays overtime on a
 * tie, and otherwise calls the OnGameOver hook after a short pause.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 对战模式
/// </summary>
public class MultiModelController : GameController
{
    public GamePlayer _player;          // 主角
    public GamePlayer _competitor;      // 对手
    public Text _timeText;
    public Image _timeImage;
    public Text _countDownText;
    public ShootPoint[] _shootPoints;   // 投球点
    public PanelManager _menuManager;   // 界面管理
    public Animator _mainMenu;
    public Animator _waitingPanel;
    public Animator _scorePanel;
    public PlusScoreText _playerPlusScore;
    public PlusScoreText _competitorPlusScore;

    /// <summary>
    /// Round length in seconds, and also the full value of the time bar.
    /// </summary>
    public int _gameTime = 45;
    /// <summary>
    /// Energy added per goal while no energy bonus is active.
    /// </summary>
    public int _energyIncreaseAmp = 40;
    /// <summary>
    /// Drain per tick is 0.1 times this, so the default 10 removes 1 energy about every 0.1 s,
    /// roughly 10 per second.
    /// </summary>
    public int _energyDecreaseAmp = 10;

    protected int _playerShoot = 0;     // 玩家已投球数
    protected int _competitorShoot = 0; // 对手已投球数
    protected bool _isPlayerWin = false;
    private float _energyUpdateTime = 0;
    protected int _leftTime;            // 剩余时间
    public bool IsPlayerWin
    {
        get { return _isPlayerWin; }
    }

    protected int LeftTime
    {
        set
        {
            _leftTime = value;
            if (_timeText != null)
                _timeText.text = _leftTime.ToString();
            // Fill runs from 1 on a full clock down to 0; 10 seconds of overtime against the
            // default 45 gives about 0.22.
            if (_timeImage != null)
                _timeImage.fillAmount = (float)_leftTime / _gameTime;        
        }
        get { return _leftTime; }
    }

    /// <summary>
    /// Handlers stay attached only while the component is enabled; OnDisable removes the same four,
    /// so a disabled or destroyed controller stops receiving ball and hoop events.
    /// </summary>
    protected void OnEnable()
    {
        ShootBase.EventOnGoal += BallOnGoal;
        ShootBase.EventOnFail += BallOnFail;
        ShootBase.EventShoot += BallOnShoot;
        HoopCore.EventBonusShow += HoopBonusShow;
    }

    protected void OnDisable()
    {
        ShootBase.EventOnGoal -= BallOnGoal;
        ShootBase.EventOnFail -= BallOnFail;
        ShootBase.EventShoot -= BallOnShoot;
        HoopCore.EventBonusShow -= HoopBonusShow;
    }

    // Use this for initialization
    protected void Start()
    {
        base.Start();
        GameObject go = Instantiate(Resources.Load("Prefabs/Player", typeof(GameObject))) as GameObject;
        _player.shootor = go.GetComponent<ShootBase>();
        // Both shooters start at the hoop's player position; InitData later places each ball at
        // shoot point 0.
        _player.shootor.transform.position = HoopCore.share.PlayerPosition;
        GameObject go2 = Instantiate(Resources.Load("Prefabs/Competitor", typeof(GameObject))) as GameObject;
        _competitor.shootor = go2.GetComponent<ShootBase>();
        _competitor.shootor.transform.position = HoopCore.share.PlayerPosition;
        _player.InitBall();
        _competitor.InitBall();
        ResetHoopBonusCondition();
    }

    private void Update()
    {
        EnergyUpdate();
    }

    private void EnergyUpdate()
    {
        // Drain steps run about every 0.1 s: time builds up until it reaches 0.1, and the
        // following frame resets it and drains, dropping any overshoot.
        if (_energyUpdateTime < 0.1f)
        {
            _energyUpdateTime += Time.deltaTime;
            return;
        }
        else
            _energyUpdateTime = 0f;      

        if (_player.Energy > 0)
        {
            _player.Energy -= 0.1f * _energyDecreaseAmp;

            // The doubled score factor ends when energy reaches 0; GamePlayer clamps energy at 0,
            // so the last step lands on it whatever the drain step.
            if (_player.Energy == 0)
            {
                _player.ScoreFactor = 1;
                _player.EnergyBonus = false;
            }
        }

        if (_competitor.Energy > 0)
        {
            _competitor.Energy -= 0.1f * _energyDecreaseAmp;

            if (_competitor.Energy == 0)
            {
                _competitor.ScoreFactor = 1;
                _competitor.EnergyBonus = false;
            }
        }
    }

    public void InitData()
    {
        // Flags the game as stopped until the countdown finishes.
        GameController.EventGameStart(false);
        LeftTime = _gameTime;
        _isTimeOut = false;
        _player.Score = 0;
        _competitor.Score = 0;
        _player.PosIndex = 0;
        _competitor.PosIndex = 0;
        _player.Energy = 0;
        _competitor.Energy = 0;
        _player.EnergyBonus = false;
        _competitor.EnergyBonus = false;
        _player.ScoreFactor = 1;
        _competitor.ScoreFactor = 1;
        // The player's ball faces right, while the competitor's uses the default direction of
        // ResetBallPos.
        _player.ResetBallPos(_shootPoints[_player.PosIndex], PositionDirection.RIGHT);
        _competitor.ResetBallPos(_shootPoints[_competitor.PosIndex]);
    }

    public void Play()
    {
        _menuManager.OpenPanel(_mainMenu);
        StartCoroutine(CountDown());
    }

    IEnumerator CountDown()
    {
        // Shows 3, 2, 1 with a wait after each and starts the game after the third wait.
        // WaitForSeconds counts scaled time, so waiting Time.timeScale lasts one real second
        // whenever timeScale is above zero.
        yield return new WaitForEndOfFrame();
        GameSoundController.share.PlayBegin();
        _countDownText.gameObject.SetActive(true);
        int time = 3;
        while (true)
        {
            GameSoundController.share.PlayCountDown();
            _countDownText.text = time.ToString();
            time--;
            yield return new WaitForSeconds(Time.timeScale);
            if (time == 0)
            {
                _countDownText.gameObject.SetActive(false);
                StartGame();
                break;
            }
        }
    }

    protected void StartGame()
    {
        GameController.EventGameStart(true);
        StartCoroutine(GameTimer());
    }

    IEnumerator GameTimer()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            LeftTime--;
            // The alert sounds on every tick from 5 down to 0; the last one plays together with
            // the end sound.
            if (LeftTime <= 5)
            {
                GameSoundController.share.PlayTimeAlert();
            }
            if (LeftTime == 0)
            {
                GameSoundController.share.PlayEnd();
                _isTimeOut = true;  // 只是简单的表示倒计时结束，但当前球有可能还在
                TimeOut();          // 有可能马上就结束游戏
                break;
            }
        }
    }

    protected void TimeOut()
    {
        // After _isTimeOut is set, BallOnGoal and BallOnFail call TimeOut again as each ball
        // lands, so the round ends only once no ball is in flight; until then the waiting panel
        // stays open.
        if (_competitor.shootor.BallIsShooting || _player.shootor.BallIsShooting)
        {
            _menuManager.OpenSubPanel(_waitingPanel);
            return;
        }
        else
        {
            if (_waitingPanel.gameObject.activeSelf)
                _menuManager.CloseSubPanel(_waitingPanel);
        }

        // A tie gives 10 seconds of overtime: the flag is cleared, both balls are re-placed at
        // their current points and a new GameTimer starts. This repeats for as long as the scores
        // stay level.
        if (_player.Score == _competitor.Score)
        {
            Debug.Log("加时赛");
            LeftTime = 10;
            _isTimeOut = false;
            _player.ResetBallPos(_shootPoints[_player.PosIndex]);
            _competitor.ResetBallPos(_shootPoints[_competitor.PosIndex]);
            StartGame();
            return;
        }
        StartCoroutine(TimeOutWait());
    }

    /// <summary>
    /// OnGameOver is empty here, so what happens at the end of the round is left to overrides.
    /// </summary>
    IEnumerator TimeOutWait()
    {
        yield return new WaitForSeconds(1.5f);
        OnGameOver();
    }

    protected virtual void OnGoal(GoalType type, GamePlayer player)
    {
        int score = 0;
        if (type == GoalType.CLEAR)
        {
            // With the doubled factor, a clean shot gives 6, and a SCORE backboard bonus of 3
            // gives (2+3)*2 = 10.
            score = 3 * player.ScoreFactor;
        }
        else if (type == GoalType.HOOP)
        {            
            HoopCore hoop = HoopCore.share;
            // The bonus is used up by whichever side scores off the backboard first; only the
            // local player is shown the collected tip.
            if (hoop.IsBonusShow)
            {
                if (hoop.BonusType == HoopBonusType.SCORE)
                {
                    score = (2 + HoopCore.share.BonusValue) * player.ScoreFactor;
                }              
                if (player == _player)
                {
                    _bonusGetTip.SetActive(true);
                }
                hoop.HideBonus();
            }
            else
            {
                score = 2 * player.ScoreFactor;
            }
        }
        else
        {
            score = 2 * player.ScoreFactor;
        }
        //进球后能量增加
        if (!player.EnergyBonus)
        {
            // Energy rises only while the bonus is off; with the default 40 it goes 40, 80, then
            // 100, as GamePlayer caps it at 100, so the check for 100 fires on the third goal.
            player.Energy += _energyIncreaseAmp;
            if (player.Energy == 100)
            {
                player.ScoreFactor = 2;
                player.EnergyBonus = true;
                if (player == _player)
                    GameSoundController.share.PlayComboFire();                     
            }
        }
        // 计算得分
        player.Score += score;
        // 进球动画
        if (player == _player)
        {
            string desc = string.Empty;
            if (type == GoalType.CLEAR)
            {
                desc = "PERFECT SHOT!";
            }
            _playerPlusScore.SetDesc(desc, (int)type);
            _playerPlusScore.SetScore("+" + score.ToString() + " pts!", (int)type);
            _playerPlusScore.gameObject.SetActive(true);
        }
        else
        {
            _competitorPlusScore.SetScore("+" + score.ToString() + " pts!", (int)type);
            _competitorPlusScore.gameObject.SetActive(true);
        }
    }

    private void BallOnGoal(GoalType type, ShootBase shootor)
    {
        // Any shooter that is not the player's is treated as the competitor's.
        GamePlayer player = shootor == _player.shootor ? _player : _competitor;
        OnGoal(type, player);
        // 投球点递进
        player.PosIndex++;
        // With three shoot points the index runs 0, 1, 2, 0 and so on; only goals advance it, so a
        // miss repeats the same spot.
        if (player.PosIndex > _shootPoints.Length - 1)
        {
            player.PosIndex = 0;
        }
        // TimeOut runs before the ball is re-placed, and both use the index already advanced
        // above.
        if (_isTimeOut)
        {
            TimeOut();
        }
        // 投球
        player.ResetBallPos(_shootPoints[player.PosIndex]);
    }

    /// <summary>
    /// Empty hook for reacting to a miss; the ball is placed by BallOnFail.
    /// </summary>
    protected virtual void OnFail(GamePlayer player)
    {

    }

    private void BallOnFail(ShootBase shootor)
    {
        GamePlayer player = shootor == _player.shootor ? _player : _competitor;
        OnFail(player);
        if (_isTimeOut)
            TimeOut();

        player.ResetBallPos(_shootPoints[player.PosIndex]);
    }

    private void BallOnShoot(ShootBase shootor)
    {
        // Each side counts its own shots; the bonus appears when either count alone equals
        // _hoopBonusCond while no bonus is showing.
        int shoot = 0;
        if (shootor == _player.shootor)
            shoot = ++_playerShoot;
        else
            shoot = ++_competitorShoot;
        if (!HoopCore.share.IsBonusShow && shoot == _hoopBonusCond)
        {
            HoopCore.share.ShowBonus();
        }
    }

    /// <summary>
    /// 滑板出现到消失的功能
    /// </summary>
    public override void HoopHide()
    {
        // Both counters start over, so the next bonus needs _hoopBonusCond more shots from one
        // side, against the condition set again by ResetHoopBonusCondition.
        _playerShoot = 0;
        _competitorShoot = 0;
        ResetHoopBonusCondition();
    }

    protected virtual void OnGameOver()
    {
    }

    private void HoopBonusShow(bool isShow)
    {
        if (isShow)
        {
            _bonusActiveTip.SetActive(true);
            GameSoundController.share.HoopBonusShow();
        }
        else
        {

            // Any hide event resets the shot counters through HoopHide.
            HoopHide();
        }
    }
}
