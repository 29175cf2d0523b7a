/*
 * Fills the single-mode game-over panel each time it is enabled. It compares the score with the
 * stored record, writes eight stat texts and the reward, and remembers whether the score is a
 * record. The high-score tag is shown later, when MoveEnd is called back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleGameOverUIManager : MonoBehaviour {
    public Text[] _infoTexts;
    public Image _highScoreTag;
    public Text _rewardText;

    SingleModelController _controller;
    bool _isHighScore;

    void OnEnable() {
        // The cast throws unless the active GameController is a SingleModelController.
        _controller = (SingleModelController)GameController.share;

        _highScoreTag.gameObject.SetActive(false);

        int highScore = GlobalData.share.GetSingleRecord(_controller._singleType);
        int score = _controller._player.Score;
        // A score equal to the stored record counts as a high score, e.g. record 40 and score 40;
        // a score of 0 never counts.
        if (highScore <= score && score != 0
       ) {
            _isHighScore = true;
        } else {
            _isHighScore = false;
        }

        float success = 0;
        if (_controller._player.Shots != 0) {
            success = _controller._player.Goals * 100f / _controller._player.Shots;
        }

        // _infoTexts needs at least eight entries in this order; the score fills both slot 0 and
        // slot 6.
        int index = 0;
        _infoTexts[index++].text = _controller._player.Score.ToString();
        _infoTexts[index++].text = highScore.ToString();
        _infoTexts[index++].text = _controller._player.Shots.ToString();
        _infoTexts[index++].text = _controller._player.Goals.ToString();
        _infoTexts[index++].text = _controller._player.ClearGoals.ToString();
        _infoTexts[index++].text = ((int)success).ToString() + "%";
        _infoTexts[index++].text = _controller._player.Score.ToString();
        _infoTexts[index++].text = _controller._player.MaxCombs.ToString();

        _rewardText.text = _controller.GetReward().ToString("N0");

        GameSDKManager.share.ShowPauseInterstitial(2);
    }

    // call back
    public void MoveEnd() {
        if (_isHighScore) {
            _highScoreTag.gameObject.SetActive(true);
        }
    }

    // button event ---------------------------------------
	public void Home () {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
	}

    public void Replay() {
        _controller.StartGame();
    }
}
