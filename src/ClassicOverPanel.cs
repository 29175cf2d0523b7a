/*
 * Shows the classic-mode result screen. On enable, it reads both scores from the
 * ClassicModelController and styles the winning side with the win cup, colour, tag and particles.
 * It then starts a coroutine that moves the venue prize from the central pool into the winner's
 * fee counter. Any result where IsPlayerWin is false takes the defeat branch.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

/// <summary>
/// Serializable, so the inspector can fill each side's widgets as one nested group, and both sides
/// can be styled through the same fields.
/// </summary>
[Serializable]
public class OverInfo
{
    public Image _winTag;
    public Image _winRect;
    public ParticleSystem _particle;
    public ParticleSystem _goldEffect;
    public Image _headImage;
    public Image _cupImage;
    public Text _nameText;
    public Text _feeText;
    public Text _scoreText;
}

public class ClassicOverPanel : MonoBehaviour
{
    public Image _titleImage;
    public Sprite _victorySprite;
    public Sprite _defeatSprite;
    public Sprite _winCupSprite;
    public Sprite _defeatCupSprite;
    public Text _prizeText;

    public OverInfo _player;
    public OverInfo _competitor;

    public Color _winColor;

    public ParticleSystem _prizeEffect;

    private int _playerFee;
    private int _competitorFee;
    private int _prizeCount;

    public int PlayerFee
    {
        get { return _playerFee; }
        set
        {
            _playerFee = value;
            _player._feeText.text = _playerFee.ToString("N0");
        }
    }
    public int CompetitorFee
    {
        get { return _competitorFee; }
        set
        {
            _competitorFee = value;
            _competitor._feeText.text = _competitorFee.ToString("N0");
        }
    }
    public int PrizeCount
    {
        get { return _prizeCount; }
        set
        {
            _prizeCount = value;

            // Clamped at zero because the transfer loops subtract a fixed step, which can
            // overshoot the pool on the last step.
            if (_prizeCount < 0)
            {
                _prizeCount = 0;
            }

            _prizeText.text = _prizeCount.ToString("N0");
        }
    }

    void OnEnable()
    {
        // Reads the active GameController as ClassicModelController; this panel relies on it being
        // that type.
        ClassicModelController mc = GameController.share as ClassicModelController;

        _player._scoreText.text = mc._player.Score.ToString();
        _competitor._scoreText.text = mc._competitor.Score.ToString();

        _prizeText.gameObject.SetActive(true);

        int sceneId = GlobalData.share.GameSceneID;
        int prizeCount = GlobalData.share.GetClassicPrize(sceneId - 1);

        // Both fee counters start at 0 and the pool starts at the full prize. The coroutine that
        // is started next moves the pool to the winner.
        PlayerFee = 0;
        CompetitorFee = 0;
        PrizeCount = prizeCount;

        if (mc.IsPlayerWin)
        {
            GameSoundController.share.PlayVictory();

            _titleImage.sprite = _victorySprite;

            _player._cupImage.sprite = _winCupSprite;
            _competitor._cupImage.sprite = _defeatCupSprite;

            _player._scoreText.color = _winColor;
            _competitor._scoreText.color = Color.white;

            _player._winTag.gameObject.SetActive(true);
            _player._winRect.gameObject.SetActive(true);
            _player._particle.Play();

            _competitor._winTag.gameObject.SetActive(false);
            _competitor._winRect.gameObject.SetActive(false);
            _competitor._particle.Stop();

            StartCoroutine(RefreshPlayerGold());
        }
        else
        {
            GameSoundController.share.PlayDefeat();

            _titleImage.sprite = _defeatSprite;

            _player._cupImage.sprite = _defeatCupSprite;
            _competitor._cupImage.sprite = _winCupSprite;

            _player._scoreText.color = Color.white;
            _competitor._scoreText.color = _winColor;

            _player._winTag.gameObject.SetActive(false);
            _player._winRect.gameObject.SetActive(false);
            _player._particle.Stop();

            _competitor._winTag.gameObject.SetActive(true);
            _competitor._winRect.gameObject.SetActive(true);
            _competitor._particle.Play();

            StartCoroutine(RefreshCompetitorGold());
        }

        _titleImage.SetNativeSize();
    }

    /// <summary>
    /// Waits 1 second, then moves prize/44 from the pool to the player's counter every 0.05 s.
    /// Example: a prize of 445 gives a step of 10. After 45 steps the counter clamps to 445 and the
    /// pool goes from 5 to -5, which clamps to 0 and ends the loop.
    /// </summary>
    IEnumerator RefreshPlayerGold()
    {
        yield return new WaitForSeconds(1f);

        _prizeEffect.Play();
        _player._goldEffect.Play();

        int sceneId = GlobalData.share.GameSceneID;
        int prizeCount = GlobalData.share.GetClassicPrize(sceneId - 1);
        int perPrize = prizeCount / 44;

        while (PlayerFee != prizeCount || PrizeCount != 0)
        {
            PlayerFee = Mathf.Clamp(PlayerFee + perPrize, 0, prizeCount);
            PrizeCount = PrizeCount - perPrize;

            yield return new WaitForSeconds(0.05f);
        }

        // The pool text is hidden only after the transfer finishes.
        _prizeText.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same transfer as RefreshPlayerGold, into the competitor's counter.
    /// </summary>
    IEnumerator RefreshCompetitorGold()
    {
        yield return new WaitForSeconds(1f);

        _prizeEffect.Play();
        _competitor._goldEffect.Play();

        int sceneId = GlobalData.share.GameSceneID;
        int prizeCount = GlobalData.share.GetClassicPrize(sceneId - 1);
        int perPrize = prizeCount / 44;

        while (CompetitorFee != prizeCount || PrizeCount != 0)
        {
            CompetitorFee = Mathf.Clamp(CompetitorFee + perPrize, 0, prizeCount);
            PrizeCount = PrizeCount - perPrize;

            yield return new WaitForSeconds(0.05f);
        }

        _prizeText.gameObject.SetActive(false);
    }

    public void BackToMainMenu()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Replay()
    {
        // Replay returns to the classic venue selection menu rather than reloading the game scene.
        GameSceneManager.share.GotoMainMenuScene(MenuType.ClassicSelect);
    }
}
