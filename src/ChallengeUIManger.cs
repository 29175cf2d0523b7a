/*
 * Shows the result screen of a challenge level. OnEnable reads the controller's state and builds
 * score pages under _pageParent: a target page on the left and the player's page on the right. For
 * a new or continuing level it opens a button menu at once; for success or failure it opens one
 * after a two-second coroutine. On success a third page holding the next level's target is added,
 * and all pages slide left so that target takes the player's slot. The button handlers pass the
 * choice back to the controller, and retrying a failed level costs cash unless a video is offered.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class ChallengeUIManger : MonoBehaviour {
    public ChallengeController _controller;
    public PanelManager _buttonManager;

    public GameObject _targetPrefab;
    public GameObject _selfPrefab;
    public Transform _pageParent;

    public Image _titleImage;

    public Sprite _newSprite;    
    public Sprite _successSprite;
    public Sprite _failSprite;

    public Text _levelText;
    public Image _newCheckTag;

    public Text _returnLevelText;

    public Animator _menu1;
    public Animator _menu2;
    public Animator _menu3;
    public Animator _menu4;

    public Text _rewardText;

    public Image _reliveImage;
    public Sprite[] _reliveSprite;
    public Image _costImage;
    public Text _costText;
    public int _reliveCost = 2;

    private PanelManager _menuMgr;
    private PanelManager _shopPanelMgr;
    private Animator _shopMenu;
    private Animator _cashPanel;

    /// <summary>
    /// Local x offsets for score pages, 220 apart, so a success slide of -220 moves each page one
    /// slot left, e.g. 110 to -110 and -110 to -330.
    /// </summary>
    private Vector3 _posLeft1 = new Vector3(-110, 0, 0);
    private Vector3 _posLeft2 = new Vector3(-330, 0, 0);
    private Vector3 _posRight1 = new Vector3(110, 0, 0);
    private Vector3 _posRight2 = new Vector3(330, 0, 0);

    /// <summary>
    /// Finds the shared menu and shop panels by tag and child name. The canvas must carry the tag
    /// Canvas and have children named MenuManager and Shop, with ShopPanelManager and Panel_Cash
    /// under Shop, or these chains throw.
    /// </summary>
    void Awake() {
        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
        _menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();

        _shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
        _shopPanelMgr = _shopMenu.transform.Find("ShopPanelManager").GetComponent<PanelManager>();
        _cashPanel = _shopMenu.transform.Find("Panel_Cash").GetComponent<Animator>();
    }

    /// <summary>
    /// Does nothing without a controller. NEW and CONTINUE differ only in which menu opens; SUCCESS
    /// and FAILED open theirs later from a coroutine.
    /// </summary>
    void OnEnable() {
        if (_controller != null) {
            if (_controller._state == ChallengeState.NEW) {
                _titleImage.sprite = _newSprite;
                NewChallenge();
                _buttonManager.OpenPanel(_menu1);
            } else if (_controller._state == ChallengeState.CONTINUE) {
                _titleImage.sprite = _newSprite;
                NewChallenge();
                _buttonManager.OpenPanel(_menu2);
            } else if (_controller._state == ChallengeState.SUCCESS) {
                _titleImage.sprite = _successSprite;
                ChallengeSuccess();
            } else if (_controller._state == ChallengeState.FAILED) {
                _titleImage.sprite = _failSprite;
                ChallengeFailed();
            }

            // Shows the current level in every state; on success SuccessAnim overwrites it with
            // the next level after its delay.
            _levelText.text = _controller._currentLevel.ToString();
        }
    }

    /// <summary>
    /// Hides the milestone tag and closes the open menu without animation, so the next OnEnable
    /// starts with no menu open.
    /// </summary>
    void OnDisable() {
        _newCheckTag.gameObject.SetActive(false);
        _buttonManager.CloseCurrentImmediate();
    }

    void NewChallenge() {
        // Destroy is deferred to the end of the frame, so childCount stays fixed and this forward
        // loop reaches every old page; the old pages linger beside the new ones until then.
        for (int i = 0; i < _pageParent.childCount; i++) {
            Destroy(_pageParent.GetChild(i).gameObject);
        }

        ChallengeScorePage target = Instantiate(_targetPrefab).GetComponent<ChallengeScorePage>();
        ChallengeScorePage self = Instantiate(_selfPrefab).GetComponent<ChallengeScorePage>();

        // The target page shows the current level's goal in the left slot. Scale is reset after
        // SetParent because SetParent keeps world scale by default.
        target.SetScore(_controller.GetTarget(_controller._currentLevel));
        target.transform.SetParent(_pageParent);
        target.transform.localPosition = _posLeft1;
        target.transform.localScale = Vector3.one;

        self.SetScore(_controller.GetScore());
        self.transform.SetParent(_pageParent);
        self.transform.localPosition = _posRight1;
        self.transform.localScale = Vector3.one;
    }

    void ChallengeSuccess() {
        for (int i = 0; i < _pageParent.childCount; i++) {
            Destroy(_pageParent.GetChild(i).gameObject);
        }

        ChallengeScorePage target = Instantiate(_targetPrefab).GetComponent<ChallengeScorePage>();
        ChallengeScorePage self = Instantiate(_selfPrefab).GetComponent<ChallengeScorePage>();
        // The third page, built from the target prefab, holds the next level's goal and starts off
        // to the right at x 330.
        ChallengeScorePage next = Instantiate(_targetPrefab).GetComponent<ChallengeScorePage>();

        target.SetScore(_controller.GetTarget(_controller._currentLevel));
        target.transform.SetParent(_pageParent);
        target.transform.localPosition = _posLeft1;
        target.transform.localScale = Vector3.one;

        self.SetScore(_controller.GetScore());
        self.transform.SetParent(_pageParent);
        self.transform.localPosition = _posRight1;
        self.transform.localScale = Vector3.one;
        self.Success();

        next.SetScore(_controller.GetTarget(_controller._currentLevel + 1));
        next.transform.SetParent(_pageParent);
        next.transform.localPosition = _posRight2;
        next.transform.localScale = Vector3.one;

        // N0 formats with group separators and no decimals, e.g. 12500 shows as 12,500 in a
        // culture that uses commas.
        _rewardText.text = _controller.GetReward().ToString("N0");

        StartCoroutine(SuccessAnim(next));

        GameSDKManager.share.ShowPauseInterstitial(1);
    }

    IEnumerator SuccessAnim(ChallengeScorePage next) {
        // WaitForSeconds counts scaled time, so multiplying by Time.timeScale keeps the pause at
        // about two real seconds for any positive time scale.
        yield return new WaitForSeconds(2.0f * Time.timeScale);

        int nextLevel = _controller._currentLevel + 1;
        _levelText.text = nextLevel.ToString();

        for (int i = 0; i < _pageParent.childCount; i++) {
            // Each page slides 220 left over half a second: target to -330, player to -110, next
            // target to 110. The callback is attached to every page's tween, so it runs once per
            // page, three times here.
            _pageParent.GetChild(i).DOBlendableLocalMoveBy(new Vector3(-220, 0, 0), 0.5f).OnComplete(() => {
                _buttonManager.OpenPanel(_menu4);
                next.NewTarget();
                // Every fifth level shows the new tag, e.g. clearing level 9 gives nextLevel 10
                // and shows it; OnDisable hides it again.
                if (nextLevel % 5 == 0) {
                    _newCheckTag.gameObject.SetActive(true);
                }
            });
        }
    }

    void ChallengeFailed() {
        for (int i = 0; i < _pageParent.childCount; i++) {
            Destroy(_pageParent.GetChild(i).gameObject);
        }

        ChallengeScorePage target = Instantiate(_targetPrefab).GetComponent<ChallengeScorePage>();
        ChallengeScorePage self = Instantiate(_selfPrefab).GetComponent<ChallengeScorePage>();

        target.SetScore(_controller.GetTarget(_controller._currentLevel));
        target.transform.SetParent(_pageParent);
        target.transform.localPosition = _posLeft1;
        target.transform.localScale = Vector3.one;
        // On failure the target page is the one marked, not the player's.
        target.Failed();

        self.SetScore(_controller.GetScore());
        self.transform.SetParent(_pageParent);
        self.transform.localPosition = _posRight1;
        self.transform.localScale = Vector3.one;

        // Offers a return to one past the controller's saved progress level, e.g. progress level 3
        // shows 4.
        _returnLevelText.text = (_controller._progress.level + 1).ToString();
        _costText.text = _reliveCost.ToString();

        // With a video available, sprite 0 is shown and the cash cost is hidden; otherwise sprite
        // 1 and the cost appear. _reliveSprite needs at least two entries.
        if (GameSDKManager.share.HasVideo()) {
            _reliveImage.sprite = _reliveSprite[0];
            _reliveImage.SetNativeSize();
            _costImage.gameObject.SetActive(false);
        } else {
            _reliveImage.sprite = _reliveSprite[1];
            _reliveImage.SetNativeSize();
            _costImage.gameObject.SetActive(true);
        }

        StartCoroutine(FailedAnim());

        GameSDKManager.share.ShowPauseInterstitial(2);
    }

    IEnumerator FailedAnim() {
        yield return new WaitForSeconds(2.0f * Time.timeScale);

        _buttonManager.OpenPanel(_menu3);
    }

    // button event -------------------------

    public void GoStartMenu() {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void ResetGame() {
        _controller.ResetLevel();
    }

    /// <summary>
    /// After a success the button advances to the next level; in every other state it starts the
    /// current one.
    /// </summary>
    public void Play() {
        if (_controller._state == ChallengeState.SUCCESS) {
            _controller.NextLevel();
        } else {
            _controller.StartLevel();
        }
    }

    public void ReturnLevel() {
        _controller.ReturnLevel();
    }

    /// <summary>
    /// The video path hands off to the SDK without touching cash. The cash path checks the balance,
    /// logs the spend, deducts it and only then retries; e.g. cash 1 against cost 2 opens the
    /// shop's cash panel and returns with nothing charged.
    /// </summary>
    public void RetryLevel() {
        if (GameSDKManager.share.HasVideo()) {
            GameSDKManager.share.ShowVideo(2, 0);
        } else {
            int cash = GlobalData.share.GetUserMoney(MoneyType.Cash);
            if (cash < _reliveCost) {
                _menuMgr.OpenSubPanel(_shopMenu);
                _shopPanelMgr.OpenPanel(_cashPanel);

                return;
            }

            GameSDKManager.share.UmengOnEventValue("cashrevive", GlobalData.share._singleType.ToString(), _reliveCost.ToString(), 1);

            GlobalData.share.AddUserMoney(MoneyType.Cash, -_reliveCost);

            _controller.RetryLevel();
        }
    }
}
