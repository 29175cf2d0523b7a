using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// The score popup after a goal, coloured by goal type. Shown with SetActive(true), it hides itself
/// after _showTime.
/// </summary>
public class PlusScoreText : MonoBehaviour
{
    public Text _descText;
    public Text _scoreText;
    /// <summary>
    /// Colours by GoalType: NORMAL, CLEAR, HOOP.
    /// </summary>
    public Color[] _colors = { Color.white, new Color(1f, 0.85f, 0.2f), new Color(0.4f, 0.8f, 1f) };
    public float _showTime = 1f;

    void OnEnable()
    {
        StartCoroutine(Hide());
    }

    IEnumerator Hide()
    {
        yield return new WaitForSeconds(_showTime);
        gameObject.SetActive(false);
    }

    public void SetDesc(string desc, int goalType)
    {
        _descText.text = desc;
        _descText.color = _colors[goalType];
    }

    public void SetScore(string score, int goalType)
    {
        _scoreText.text = score;
        _scoreText.color = _colors[goalType];
    }
}
