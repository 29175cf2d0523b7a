/*
 * Runs the classic-mode matchmaking screen. SetIndex shows the venue's fee on both sides and
 * starts waiting on the competitor matcher. Once matchOver is set, it hides the return button,
 * counts both fees down to zero while the prize pool rises to the venue prize, then charges the
 * player's entry fee and loads the venue scene. _index is stored one-based, so fee and prize
 * lookups subtract one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ClassicMatchPanel : MonoBehaviour
{
    public Image _titleImage;
    public Sprite[] _titleSprites;
    public ParticleSystem _particle;
    public GameObject _goldImage;
    public CircularRolling _competitorMatcher;
    public Text _playerFeeText;
    public Text _competitorFeeText;
    public Text _prizeCountText;
    public GameObject _returnButton;

    private int _playerFee;
    private int _competitorFee;
    private int _prizeCount;
    private int _index;

    public int PlayerFee
    {
        get { return _playerFee; }
        set
        {
            _playerFee = value;
            // Negative values are clamped to zero, so the fixed-step countdown in RefreshGold can
            // pass zero and still land on 0.
            if (_playerFee < 0)
            {
                _playerFee = 0;
            }
            _playerFeeText.text = _playerFee.ToString("N0");
        }
    }
    public int CompetitorFee
    {
        get { return _competitorFee; }
        set
        {
            _competitorFee = value;
            if (_competitorFee < 0)
            {
                _competitorFee = 0;
            }
            _competitorFeeText.text = _competitorFee.ToString("N0");
        }
    }
    public int PrizeCount
    {
        get { return _prizeCount; }
        set
        {
            _prizeCount = value;
            _prizeCountText.text = _prizeCount.ToString("N0");
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator MatchTimer()
    {
        GameBMGController.share.PlaySearching();

        // From matchOver to scene load takes about 3.7 seconds: 0.5 s, then the effect, 2.2 s,
        // then the gold image, then 1 s.
        yield return new WaitUntil(() => { return _competitorMatcher.matchOver; });

        _returnButton.SetActive(false);

        yield return new WaitForSeconds(0.5f);

        PlayEffect();

        yield return new WaitForSeconds(2.2f);

        _goldImage.SetActive(true);

        yield return new WaitForSeconds(1f);
        // switch to loading scene
        GlobalData.share.GameSceneID = _index;
        GlobalData.share._playModel = ControllerMode.Classic;
        // The fee is deducted only here. If the panel is disabled first, StopAllCoroutines in
        // OnDisable ends this coroutine, and no coins are taken.
        GlobalData.share.AddUserMoney(MoneyType.Coin,-GlobalData.share.GetClassicEntryFee(_index - 1));
        GameSceneManager.share.Loading("S" + _index.ToString());
        GameBMGController.share.PlayOutGame();
    }

    private void PlayEffect()
    {
        _goldImage.SetActive(false);
        _particle.Play();
        StartCoroutine(RefreshGold());
    }

    IEnumerator RefreshGold()
    {
        // Example: a fee of 360 gives perFee 10, so each side reaches 0 after 36 steps of 0.05 s.
        // A prize of 440 gives perPrize 10 and fills the pool in 44 steps.
        int perFee = GlobalData.share.GetClassicEntryFee(_index-1) / 36;
        int prizeCount = GlobalData.share.GetClassicPrize(_index-1);
        int perPrize = prizeCount / 44;

        // The loop ends when both fee setters have reached 0 and the Clamp has stopped the pool
        // exactly at the prize.
        while (PlayerFee != 0 || CompetitorFee != 0 || PrizeCount != prizeCount)
        {
            PlayerFee = PlayerFee - perFee;
            CompetitorFee = CompetitorFee - perFee;
            PrizeCount = Mathf.Clamp(PrizeCount + perPrize, 0, prizeCount);

            yield return new WaitForSeconds(0.05f);
        }
    }

    public void SetIndex(int index)
    {
        // The argument is the zero-based page index. The stored value is one-based so that it
        // matches scene names such as "S1".
        this._index = index + 1;

        _titleImage.sprite = _titleSprites[index];
        _titleImage.SetNativeSize();

        PlayerFee = GlobalData.share.GetClassicEntryFee(_index - 1);
        CompetitorFee = GlobalData.share.GetClassicEntryFee(_index - 1);
        PrizeCount = 0;
        _returnButton.SetActive(true);

        StartCoroutine(MatchTimer());
    }
}
