/*
 * Runs the offer panel that lets a single-mode game continue with extra time or extra balls. On
 * enable it picks wording and sprite from the game model, shows either a video button or a cash
 * price, and starts a countdown that drains a progress bar; if the countdown runs out, NoUse ends
 * the game. Use either plays a video through the SDK or, with enough cash, pays the cost and calls
 * Relive with the bonus; short of cash, it opens the shop's cash panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class SingleExtraUIManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake to the most recently woken instance so other scripts can reach it.
    /// </summary>
    public static SingleExtraUIManager share;

    public Text _titleText;
    public Text _extraText;
    public Text _costText;

    public Image _extraImage;
    public Image _progressImage;
    public Image _videoImage;
    public Image _useImage;
    public Image _costBg;

    public Sprite[] _sprites;

    public int _extraTime;
    public int _extraBall;
    public float _stayTime;
    public int _extraCost;

    private float _updateTime;

    private PanelManager _menuMgr;
    private PanelManager _shopPanelMgr;
    private Animator _shopMenu;
    private Animator _cashPanel;

    void Awake() {
        share = this;

        GameObject canvas = GameObject.FindGameObjectWithTag("Canvas");
        _menuMgr = canvas.transform.Find("MenuManager").gameObject.GetComponent<PanelManager>();

        _shopMenu = canvas.transform.Find("Shop").GetComponent<Animator>();
        _shopPanelMgr = _shopMenu.transform.Find("ShopPanelManager").GetComponent<PanelManager>();
        _cashPanel = _shopMenu.transform.Find("Panel_Cash").GetComponent<Animator>();
    }

    void OnEnable() {
        GameSDKManager.share.CheckHasVideo();

        GameModel model = GameController.share._gameModel;
        // Only TIME counts as a time game; NONE and COUNT both get the ball offer. _sprites needs
        // at least two entries.
        if (model == GameModel.TIME) {
            _titleText.text = "Extra Time";
            _extraText.text =  "+" + _extraTime.ToString() + " Sec";
            _extraImage.sprite = _sprites[0];
            _extraImage.SetNativeSize();
        } else {
            _titleText.text = "Extra Ball";
            _extraText.text = "+" + _extraBall.ToString() + " Ball";
            _extraImage.sprite = _sprites[1];
            _extraImage.SetNativeSize();
        }

        _costText.text = _extraCost.ToString();

        // Resets the countdown each time the panel opens and starts it, a tenth of a second a step.
        _updateTime = _stayTime;
        StartCoroutine(Timer(0.1f));

        if (GameSDKManager.share.HasVideo()) {
            _videoImage.gameObject.SetActive(true);
            _useImage.gameObject.SetActive(false);
            _costBg.gameObject.SetActive(false);
        } else {
            _videoImage.gameObject.SetActive(false);
            _useImage.gameObject.SetActive(true);
            _costBg.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// The coroutine stops if the panel's GameObject is deactivated, and the next OnEnable restarts
    /// it from full. Fill is remaining over total, e.g. a _stayTime of 5 drops the fill by 0.02 per
    /// 0.1-second step.
    /// </summary>
    IEnumerator Timer(float dt) {
        while (true) {
            yield return new WaitForSeconds(dt);
            _updateTime -= dt;

            _progressImage.fillAmount = _updateTime / _stayTime;

            // At or below zero the offer counts as declined, and the loop ends after ending the
            // game.
            if (_updateTime <= 0) {
                NoUse();
                break;
            }
        }
    }
  
    // button event ------------
    public void NoUse() {
        GameController.share.GameOver();

    }

    public void Use() {
        GameController controller = GameController.share;
        // The same bonus amount, chosen by game model, goes to both the video call and Relive.
        int extra = controller._gameModel == GameModel.TIME ? _extraTime : _extraBall;

        if (GameSDKManager.share.HasVideo()) {
            GameSDKManager.share.ShowVideo(2, extra);
        } else {
            int cash = GlobalData.share.GetUserMoney(MoneyType.Cash);
            // Short of cash, the shop's cash panel opens and the method returns before any money
            // moves.
            if (cash < _extraCost) {
                _menuMgr.OpenSubPanel(_shopMenu);
                _shopPanelMgr.OpenPanel(_cashPanel);

                return;
            }

            GlobalData.share.AddUserMoney(MoneyType.Cash, -_extraCost);
            GameController.share.Relive(extra);

            GameSDKManager.share.UmengOnEventValue("cashrevive", GlobalData.share._singleType.ToString(), _extraCost.ToString(), 1);
        }
    }
}
