/*
 * Walks a new player through shooting as a chain of numbered steps. Each step is entered through
 * Step, which advances _step, turns play off and then sets the guide text and UI for that step.
 * Text-only steps wait for ShowTapTip and a tap on the guide layer, while step 2 waits for an
 * upward drag read in Update. Steps 3, 5 and 7 turn play on; OnGoal advances them after one goal,
 * after three goals, and after a backboard goal while the bonus shows, and a miss in step 3 drops
 * back to the drag demonstration. The last step pays the coin and cash bonuses and records the
 * guide in PlayerPrefs; skipping through the confirm dialog records it too, without the reward.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewGuideController : GameController
{
    public GamePlayer _player;
    public PlusScoreText _plusScoreText;
    public ShootPoint _fixPoint;
    public PanelManager _panelManager;
    public Animator _mainMenu;
    public Animator _tipPanel;
    public Animator _rewardDialog;
    public Text _guideText;
    public Text _tipText;
    public Image _finger;
    public GameObject _ballPanel;
    public Image[] _ballImages;
    public Text _coinText;
    public Text _cashText;
    public GameObject _confirmDialog;

    public int _energyIncreaseAmp = 40;
    public int _energyDecreaseAmp = 10;

    /// <summary>
    /// Coin and cash bonuses are shown on the reward texts in Start and paid once, at step 8.
    /// </summary>
    public int _coinBonus;
    public int _cashBonus;

    private float _energyUpdateTime = 0;
    private bool _bonusWillShow = false;
    private bool _bonusWillHide = false;
    private float _bonusUpdateTime = 0;
    /// <summary>
    /// Current tutorial step; it is 0 until StartGame makes the first Step call.
    /// </summary>
    private int _step = 0;
    /// <summary>
    /// Set only by ShowTapTip and cleared by every Step, so each tap advances at most one step.
    /// </summary>
    private bool _tapEnable = false;
    private Vector3 _beginPos;
    private Vector3 _fingerPos;
    private int _goalCount = 0;

    void Awake()
    {
        GameController.share = this;
    }

    protected void OnEnable()
    {
        ShootBase.EventOnGoal += BallOnGoal;
        ShootBase.EventOnFail += BallOnFail;
        HoopCore.EventBonusShow += HoopBonusShow;
    }

    protected void OnDisable()
    {
        ShootBase.EventOnGoal -= BallOnGoal;
        ShootBase.EventOnFail -= BallOnFail;
        HoopCore.EventBonusShow -= HoopBonusShow;
    }

    // Use this for initialization
    void Start()
    {
        base.Start();
        HoopCore.share.SetPercent(100, 0, 0);
        _step = 0;
        GameObject go = Instantiate(Resources.Load("Prefabs/Player", typeof(GameObject))) as GameObject;
        _player.shootor = go.GetComponent<ShootBase>();
        _player.shootor.transform.position = HoopCore.share.PlayerPosition;
        _player.InitBall();
        // Kept so each run of the finger animation starts again from the finger's layout position.
        _fingerPos = _finger.transform.localPosition;
        _coinText.text = _coinBonus.ToString();
        _cashText.text = _cashBonus.ToString();
        StartGame();
        GameSDKManager.share.UmengOnEventValue("tutorial", "tutorial", "enter", 1);
    }

    public override void StartGame()
    {
        base.StartGame();
        // Stops coroutines left over from an earlier run before the tutorial restarts.
        base.StopAllCoroutines();
        _isTimeOut = false;
        HoopCore.share.HideBonus();
        _bonusGetTip.gameObject.SetActive(false);
        _bonusActiveTip.gameObject.SetActive(false);
        _player.Reset();
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        Step();
    }

    public void ShowTapTip()
    {
        _tapEnable = true;
        _tipText.gameObject.SetActive(true);
    }

    public void GuideLayerClick()
    {
        if (!_tapEnable)
            return;
        Step();
    }

    public void Step()
    {
        // Step is ignored while paused, so neither a tap nor a goal can advance the tutorial
        // behind the skip dialog.
        if (_isPause)
            return;
        _step++;
        _tapEnable = false;
        // Shooting is turned off at the start of every step; only steps 3, 5 and 7 turn it back
        // on.
        GameController.EventGameStart(false);
        if (_step == 1) // ball
        {
            // 显示提示面板
            _panelManager.OpenPanel(_tipPanel);
            // Clearing the text first makes DOText type the new line from empty instead of turning
            // the previous line into it.
            _guideText.text = string.Empty;
            _guideText.DOText("Hey! Let's shoot!", 1).SetAutoKill().OnComplete(() =>
            {
                ShowTapTip();
            });
        }
        if (_step == 2) // ball
        {
            _tipText.gameObject.SetActive(false);
            _guideText.text = string.Empty;
            _guideText.DOText("Press your finger at the ball! THEN swing the ball straight forward!", 1).SetAutoKill();
            // Upward move of 0.3 of the screen height, the same share that MouseMove requires
            // before it advances.
            Vector3 pos = new Vector3(0, 0.3f * Screen.height, 0);
            _finger.gameObject.SetActive(true);
            _finger.transform.localPosition = _fingerPos;
            // Ends any earlier finger tween, so returning to step 2 after a miss does not stack a
            // second loop.
            _finger.transform.DOKill();
            _finger.transform.DOBlendableLocalMoveBy(pos, 2f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                _finger.transform.localPosition = _fingerPos;
            }).SetLoops(-1);
        }
        if (_step == 3)
        {
            _guideText.text = string.Empty;
            _guideText.DOText("Adjust the angle and strength , then release!", 1).SetAutoKill();
            _finger.gameObject.SetActive(false);
            // This is the first real shot: OnGoal advances to step 4, and OnFail sends the player
            // back to step 2.
            EventGameStart(true);
        }
        if (_step == 4) // ball
        {
            _guideText.text = string.Empty;
            _guideText.DOText("Well done! You already know how to shoot, let's shoot 3 baskets!", 1).SetAutoKill().OnComplete(() =>
            {
                ShowTapTip();
            });
        }
        if (_step == 5) // ball
        {            
            _tipText.gameObject.SetActive(false);
            _guideText.gameObject.SetActive(false);
            // The ball panel holds the images that OnGoal lights, one per goal.
            _ballPanel.SetActive(true);
            EventGameStart(true);
        }
        if (_step == 6)
        {
            _ballPanel.SetActive(false);
            _guideText.gameObject.SetActive(true);
            _guideText.text = string.Empty;
            _guideText.DOText("Good job! Let's try to get a backboard bonus!", 1).SetAutoKill().OnComplete(() =>
            {
                ShowTapTip();
            });
        }
        if (_step == 7)
        {
            // The bonus is switched on directly here rather than waiting for any shot or time
            // condition.
            HoopCore.share.ShowBonus();
            _tipText.gameObject.SetActive(false);
            _guideText.text = string.Empty;
            _guideText.DOText("Shoot the ball to the basket after hitting the backboard!", 1).SetAutoKill();
            EventGameStart(true);
        }
        if (_step == 8)
        {
            _guideText.text = string.Empty;
            _guideText.DOText("Perfect! Let’s try other game mode!", 1).SetAutoKill();
            GlobalData.share.AddUserMoney(MoneyType.Coin, _coinBonus);
            GlobalData.share.AddUserMoney(MoneyType.Cash, _cashBonus);
            _panelManager.OpenSubPanel(_rewardDialog);
            // The same key is set to 0 here and in SkipConfirm, so finishing and skipping leave
            // the same record.
            PlayerPrefs.SetInt("New_Guide", 0);
            GameSDKManager.share.UmengOnEventValue("tutorial", "tutorial", "finish", 1);
        }
    }

    public void HomeButtonCallback()
    {
        GameSoundController.share.PlayButton();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void SkipButtonCallback()
    {
        GameSoundController.share.PlayButton();
        // The dialog is parented to the tip panel, and Pause holds Step until the confirm or
        // cancel handler calls Resume.
        GameObject go = Instantiate(_confirmDialog);
        ConfirmDialog dialog = go.GetComponent<ConfirmDialog>();
        go.transform.parent = _tipPanel.transform;
        dialog.SetContent("Are you sure to skip the guide and can't get the new guide bonus?");
        dialog.AddConfirmListener(SkipConfirm);
        dialog.AddCancelListener(SkipCancel);

        Pause();
    }

    private void SkipConfirm(GameObject obj)
    {
        Resume();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
        // Skipping records the guide as done without paying _coinBonus or _cashBonus.
        PlayerPrefs.SetInt("New_Guide", 0);
        GameSDKManager.share.UmengOnEventValue("tutorial", "tutorial", "skip", 1);
    }

    private void SkipCancel(GameObject obj)
    {
        Resume();
    }

    /// <summary>
    /// 滑板出现到消失的功能
    /// </summary>
    public override void HoopHide()
    {
        _bonusUpdateTime = 0;
    }

    private void Update()
    {
        // Drag input is read only during step 2: the press frame stores the start point, and each
        // held frame measures from it.
        if (_step == 2)
        {
            if (Input.GetMouseButtonDown(0))
            {
                MouseBegin(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                MouseMove(Input.mousePosition);
            }
        }
    }

    void MouseBegin(Vector3 pos)
    {
        _beginPos = pos;
    }

    void MouseMove(Vector3 pos)
    {
        Vector3 dragVec3 = pos - _beginPos;
        // Drag is measured as a share of screen height, with up as positive. On a 1920-pixel-tall
        // screen, an upward drag of 576 pixels gives 0.3 and advances to step 3; sideways or
        // downward drags never do.
        float force = dragVec3.y / Screen.height;
        if (force >= 0.3f)
            Step();
    }

    private void EnergyUpdate()
    {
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

            if (_player.Energy == 0)
            {
                _player.ScoreFactor = 1;
                _player.EnergyBonus = false;
            }
        }
    }

    private void BonusUpdate()
    {
        _bonusUpdateTime += Time.deltaTime;
        if (!HoopCore.share.IsBonusShow)
        {
            if (_bonusUpdateTime >= _hoopBonusCond)
                _bonusWillShow = true;
            if (_bonusWillShow && !_player.shootor.BallIsShooting)
            {
                _bonusUpdateTime = 0;
                _bonusWillShow = false;
                HoopCore.share.ShowBonus();                
            }
        }
    }

    public void OnGoal(GoalType type)
    {
        _player.Goals++;
        // A clean shot scores 3 and any other goal 2; a backboard goal during a SCORE bonus adds
        // BonusValue. Each is multiplied by ScoreFactor, so a bonus of 3 with factor 2 gives
        // (2+3)*2 = 10.
        int score = 0;
        if (type == GoalType.CLEAR)
        {
            score = 3 * _player.ScoreFactor;
        }
        else if (type == GoalType.HOOP)
        {
            HoopCore hoop = HoopCore.share;
            if (hoop.IsBonusShow)
            {
                if (hoop.BonusType == HoopBonusType.SCORE)
                {
                    score = (2 + HoopCore.share.BonusValue) * _player.ScoreFactor;
                }
                if (hoop.BonusType == HoopBonusType.BALL)
                {
                    score = 2 * _player.ScoreFactor;
                }
                if (hoop.BonusType == HoopBonusType.TIME)
                {
                    score = 2 * _player.ScoreFactor;
                }
                _bonusGetTip.SetActive(true);
                hoop.HideBonus();
                // The step-7 goal moves to the reward step here, before the rest of the scoring
                // and display runs.
                if (_step == 7)
                {
                    Step();
                }
            }
            else
            {
                score = 2 * _player.ScoreFactor;
            }
        }
        else
        {
            score = 2 * _player.ScoreFactor;
        }

        _player.Score += score;

        string desc = string.Empty;
        if (type == GoalType.CLEAR)
        {
            desc = "PERFECT SHOT!";
        }
        _plusScoreText.SetDesc(desc, (int)type);
        _plusScoreText.SetScore("+" + score.ToString() + " pts!", (int)type);
        _plusScoreText.gameObject.SetActive(true);
      
        //进球后能量增加
        if (!_player.EnergyBonus)
        {
            // Energy builds only while no bonus is active; reaching exactly 100 doubles
            // ScoreFactor.
            _player.Energy += _energyIncreaseAmp;
            if (_player.Energy == 100)
            {
                GameSoundController.share.PlayComboFire();                
                _player.ScoreFactor = 2;
                _player.EnergyBonus = true;                
            }
        }
        //得分特效
        HoopCore.share.PlayGoalEffect((int)type);
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        // Step checks run after scoring, so the goal that completes step 3 or 5 is still counted
        // and shown.
        if (_step == 3)
        {
            Step();
        }
        if (_step == 5)
        {
            // _goalCount is used only in step 5 and indexes _ballImages, lighting images 0, 1 and
            // 2 and advancing on the third.
            _ballImages[_goalCount++].color = Color.white;
            if (_goalCount == 3)
            {
                Step();
            }
        }
    }

    public void OnFail()
    {
        _player.ResetBallPos(_fixPoint, PositionDirection.CENTER);
        if (_step == 3)
        {
            // Setting 1 and then calling Step lands on step 2 again, which restarts the finger
            // demo and the drag check.
            _step = 1;
            Step();
        }
    }

    void BallOnGoal(GoalType type, ShootBase shootor)
    {
        OnGoal(type);
    }

    void BallOnFail(ShootBase shootor)
    {
        OnFail();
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
            HoopHide();
        }
    }
}
