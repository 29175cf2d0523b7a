using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One score card of the challenge result: a number with its success, failure and new-target marks.
/// </summary>
public class ChallengeScorePage : MonoBehaviour
{
    public Text _scoreText;
    public GameObject _successMark;
    public GameObject _failedMark;
    public GameObject _newMark;

    public void SetScore(int score)
    {
        _scoreText.text = score.ToString();
    }

    public void Success()
    {
        _successMark.SetActive(true);
    }

    public void Failed()
    {
        _failedMark.SetActive(true);
    }

    public void NewTarget()
    {
        _newMark.SetActive(true);
    }
}
