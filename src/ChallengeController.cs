/*
 * Runs a chain of timed levels, each won by reaching a target score. StartGame resumes from the
 * saved level and score and shows the challenge menu, but play waits for StartLevel; NextLevel,
 * RetryLevel and Relive go through StartLevel too, refilling the clock and the ball. When time is
 * up, TimeOutDoSomething compares the score with the target, sets _state, pays coins on success,
 * saves a checkpoint every fifth level and returns to the challenge menu. No level start resets
 * the score, so it carries from level to level.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 闯关模式
/// </summary>
public class ChallengeController : SingleModelController
{
    /// <summary>
    /// Targets for the first levels, read from level 1; levels past the end add 250 each on top of
    /// the last entry (see GetTarget).
    /// </summary>
    public int[] _challengeLevelScores;

    public Animator _challengeMenu;
    public Text _targetText;

    private int _targetScore;
    public int _currentLevel;
    public ChallengeProgress _progress;
    public ChallengeState _state;
    private int _preScore;

    /// <summary>
    /// Write-only; keeps the stored target and its on-screen text in step.
    /// </summary>
    private int TargetScore
    {
        set
        {
            _targetScore = value;
            _targetText.text = _targetScore.ToString();
        }
    }
    void Awake()
    {
        GameController.share = this;
    }

    void OnEnable()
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
        _progress = GlobalData.share.GetChallengeProgress();
        HoopCore.share.SetPercent(75, 0, 25);
        StartGame();
    }

    public override void StartGame()
    {
        base.StartGame();
        _menuManager.CloseCurrent();
        // Saved level 0 means there is no checkpoint, so the run starts as NEW; any other value
        // resumes it as CONTINUE.
        if (_progress.level == 0)
        {
            _state = ChallengeState.NEW;
        }
        else
        {
            _state = ChallengeState.CONTINUE;
        }
        // The checkpoint holds the last cleared level, so play resumes one level above it, with
        // the score saved alongside.
        _currentLevel = _progress.level + 1;
        _player.Score = _progress.score;
        TargetScore = GetTarget(_currentLevel);
        // Nothing is played yet; the level begins only when StartLevel is called.
        _menuManager.OpenPanel(_challengeMenu);
        _rewardCond.ResetCond();
    }

    /// <summary>
    /// Refills the clock to _gameTime and places a fresh ball but leaves the score as it is, so
    /// retries and relives keep the points already made.
    /// </summary>
    private void Init()
    {        
        LeftTime = _gameTime;
        _player.ClearBalls();
        _player.ResetBallPos();
    }

    public void StartLevel()
    {
        _rewardCond.ResetCond();
        Init();
        Play();
        GameSDKManager.share.CheckHasVideo();
        GameSDKManager.share.UmengStartLv("challenge_" + _currentLevel);
    }

    public void NextLevel()
    {
        _currentLevel++;
        TargetScore = GetTarget(_currentLevel);
        StartLevel();
    }

    public void ResetLevel()
    {
        // The checkpoint is cleared and saved first, so StartGame reads level 0 and score 0 and
        // begins again at level 1.
        ResetProgress();
        StartGame();
    }

    public void ReturnLevel()
    {
        StartGame();
    }

    public void ResetProgress()
    {
        _progress.level = 0;
        _progress.score = 0;
        GlobalData.share.SaveChallengeProgress(_progress);
    }

    public void RetryLevel()
    {
        StartLevel();
    }

    public override void Relive(int extra)
    {
        GameSDKManager.share.UmengOnEventValue("video", "Relive", "Challenge_" + _currentLevel, 1);
        // A relive replays the current level with a full clock rather than adding time.
        StartLevel();
    }

    public int GetTarget(int level)
    {
        int length = _challengeLevelScores.Length;
        int result;
        // Example with five entries, the last being 1000: level 3 reads entry 2, level 5 gives
        // (5-5)*250+1000 = 1000 and level 7 gives 2*250+1000 = 1500. Level must be at least 1 and
        // the array must not be empty.
        if (level >= length)
        {
            result =  (level - length) * 250 + _challengeLevelScores[length - 1];
        }
        else
        {
            result = _challengeLevelScores[level - 1];
        }
        return result;
    }

    public override void OnGoal(GoalType type)
    {
        base.OnGoal(type);      
        // Once the clock has run out, the landing of the current ball is what settles the level.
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
        if (_player.Score >= _targetScore)
        {
            base.GameOver();         
            GameSDKManager.share.UmengFinishLv("challenge_" + _currentLevel);
            _preScore = _player.Score;
            _state = ChallengeState.SUCCESS;
            // Checkpoint on levels 4, 9, 14 and so on: that level and its score are saved, so a
            // later StartGame resumes at 5, 10, 15.
            if ((_currentLevel + 1) % 5 == 0)
            {
                _progress.level = _currentLevel;
                _progress.score = _player.Score;
                GlobalData.share.SaveChallengeProgress(_progress);
            }
            GlobalData.share.AddUserMoney(MoneyType.Coin, GetReward());
        }
        else
        {
            GameSDKManager.share.UmengFailLv("challenge_" + _currentLevel, string.Empty);
            GameSDKManager.share.UmengOnEventValue("score", "Challege", _player.Score.ToString(), 1);
            _state = ChallengeState.FAILED;

            // In task mode a failed level ends here without reopening the challenge menu.
            if (_isTaskMode)
            {
                if (!_isTaskFinished)
                {                   
                    TaskFailed();
                }
                return;
            }
        }
        // Both a win and an ordinary loss return to the challenge menu with the game flagged as
        // stopped.
        _menuManager.OpenPanel(_challengeMenu);
        GameController.EventGameStart(false);
    }
}
