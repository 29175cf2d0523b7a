/*
 * Runs the hoop's bonus. ShowBonus rolls one of three bonus kinds from the weights given to
 * SetPercent and stores its kind and value. It then fades the bonus image and the hoop edge in,
 * and tints the hit effect. HideBonus clears all of this at once. Both raise EventBonusShow, which
 * the single-play controllers use to show a tip and restart their bonus delay. While IsBonusShow
 * is true, the controllers read BonusType and BonusValue to score a hoop goal. The static share
 * points at the instance that awoke last.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DG.Tweening;

public class HoopCore : MonoBehaviour
{
    /// <summary>
    /// Starts as an empty handler, so invoking it never throws when nothing has subscribed.
    /// </summary>
    public static Action<bool> EventBonusShow = (a) => { };

    public static HoopCore share;

    void Awake()
    {
        share = this;
    }

    private HoopBonusType _bonusType;
    private int _value;
    private bool _isShowing;

    public HoopBonusType BonusType { get { return _bonusType; } }
    public int BonusValue { get { return _value; } }
    public bool IsBonusShow { get { return _isShowing; } }

    //point to
    public Transform _playerTargetPos;
    public Vector3 PlayerPosition { get { return _playerTargetPos.position; } }

    public int _scorePercent;
    public int _ballPercent;
    public int _timePercent;

    public Image _hoopEdge;
    public Color[] _edgeColors;

    public Image _bonusImage;
    public Sprite[] _bonusSprites;

    public ParticleSystem[] _goalEffects;
    public ParticleSystem _hitEffect;


    void Start()
    {
        HideBonus();
    }

    public void SetPercent(int p1, int p2, int p3)
    {
        _scorePercent = p1;
        _ballPercent = p2;
        _timePercent = p3;
    }

    public void ShowBonus()
    {
        if (_isShowing) return;
        _isShowing = true;

        // Listeners run before the kind and value below are chosen, so during this call they still
        // read the previous BonusType and BonusValue.
        EventBonusShow(true);

        int type = 0;
        // The int overload of Random.Range excludes its upper bound, so rand is 1 to 100 and the
        // weights split it in order. With SetPercent(75, 0, 25), 1 to 75 gives SCORE, nothing
        // gives BALL and 76 to 100 gives TIME.
        int rand = UnityEngine.Random.Range(1, 101);
        if (rand <= _scorePercent)
        {
            _bonusType = HoopBonusType.SCORE;
            // Here rand1 is 1 to 99. 1 to 33 gives value 2, 34 to 66 gives value 4 and the rest
            // gives value 6; the sprite and edge colour indexes follow the same tier.
            int rand1 = UnityEngine.Random.Range(1, 100);
            if (rand1 <= 33)
            {
                type = 0;
                _value = 2;
                _bonusImage.sprite = _bonusSprites[0];
            }
            else if (rand1 > 33 && rand1 <= 66)
            {
                type = 1;
                _value = 4;
                _bonusImage.sprite = _bonusSprites[1];
            }
            else
            {
                type = 2;
                _value = 6;
                _bonusImage.sprite = _bonusSprites[2];
            }
        }
        else if (rand > _scorePercent && rand <= (_scorePercent + _ballPercent))
        {
            type = 1;
            _bonusType = HoopBonusType.BALL;
            _value = 1;
            _bonusImage.sprite = _bonusSprites[3];
        }
        else
        {
            type = 0;
            _bonusType = HoopBonusType.TIME;
            _value = 5;
            _bonusImage.sprite = _bonusSprites[4];
        }

        // type only picks the edge colour, so BALL shares index 1 and TIME shares index 0 with the
        // score tiers.
        Color edgeColor = _edgeColors[type];
        Color imageColor = _bonusImage.color;
        edgeColor.a = 0;
        imageColor.a = 0;
        _hoopEdge.color = edgeColor;
        _bonusImage.color = imageColor;

        // Both alphas were zeroed just above, so each fade starts from invisible and reaches full
        // in 0.2 seconds.
        _hoopEdge.DOFade(1, 0.2f).SetAutoKill();
        _bonusImage.DOFade(1, 0.2f).SetAutoKill();

        edgeColor.a = 1;
        ParticleSystem.MainModule main = _hitEffect.main;
        main.startColor = edgeColor;
    }

    IEnumerator TimeToHide(int t)
    {
        // WaitForSeconds counts scaled time, so multiplying by timeScale makes the wait about t
        // real seconds. For example, t 4 at timeScale 0.5 waits 2 scaled seconds.
        yield return new WaitForSeconds(t * Time.timeScale);

        if (_isShowing)
        {
            HideBonus();
        }
    }

    public void HideBonus()
    {
        // There is no early return here, so every call raises the event again, and listening
        // controllers restart their bonus delay each time.
        _isShowing = false;
        EventBonusShow(false);

        Color edgeColor = _hoopEdge.color;
        Color imageColor = _bonusImage.color;
        // Hides at once by zeroing only the alpha, so the colour stays for the next fade-in.
        _hoopEdge.color = new Color(edgeColor.r, edgeColor.g, edgeColor.b, 0);
        _bonusImage.color = new Color(imageColor.r, imageColor.g, imageColor.b, 0);
        _bonusType = HoopBonusType.NONE;
        _value = 0;

    }

    public void PlayGoalEffect(int index)
    {
        // index is the goal type's integer value, so _goalEffects needs one entry per goal type in
        // that order.
        _goalEffects[index].Play();
    }

    public void PlayHitEffect()
    {
        if (_isShowing)
        {
            _hitEffect.Play();
        }
    }
}
