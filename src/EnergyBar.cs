/*
 * Displays an energy gauge. SetProgress sets the fill amount, and SetStatus switches the bar
 * sprite, background sprite and text colour between index 0 for not filled and index 1 for filled.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour {

    public Image _bar;
    public Image _barBg;
    public Text _text;
    public Sprite[] _barSprites;
    public Sprite[] _bgSprites;
    public Color[] _textColors;

    public void SetText(string factor)
    {
        _text.text = factor;
    }

    public void SetProgress(float p)
    {
        // Expects a value from 0 to 1, the range Image.fillAmount clamps to.
        _bar.fillAmount = p;
    }

    public void SetStatus(bool isEnergyFilled)
    {
        if(isEnergyFilled)
        {
            _bar.sprite = _barSprites[1];
            _barBg.sprite = _bgSprites[1];
            _text.color = _textColors[1];
        }
        else
        {
            _bar.sprite = _barSprites[0];
            _barBg.sprite = _bgSprites[0];
            _text.color = _textColors[0];
        }
    }
}
