/*
 * Fills the time-attack result panel when it is enabled. It reads the controller's score, saves it
 * as the single-mode record if it beats the stored one, writes the shot stats to the texts and
 * opens the result menu. Disabling closes the menu, and the buttons go home or restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeAttackUIManager : MonoBehaviour {
    public TimeAttackController _controller;
    public PanelManager _buttonManager;

    public Animator _menu;

    public Text _scoreText;
    public Text _highScoreText;
    public Text _shotsText;
    public Text _goalsText;
    public Text _clearGoalsText;
    public Text _successText;
    public Text _maxCombsText;

    void OnEnable() {
        if (_controller != null) {
            int score = _controller.GetScore();
            int highScore = GlobalData.share.GetSingleRecord(_controller._singleType);
            // Only a strictly higher score becomes the new record and the high score shown.
            if (score > highScore) {
                GlobalData.share.SingleRecordFlush(_controller._singleType, score);
                highScore = score;
            }

            // With no shots the rate stays 0 and the text reads 0%; otherwise, e.g., 11 goals from
            // 15 shots gives 73.3 and shows 73%.
            float success = 0;
            if (_controller._player.Shots != 0) {
                success = _controller._player.Goals * 100f / _controller._player.Shots;
            }

            _scoreText.text = score.ToString();
            _highScoreText.text = highScore.ToString();
            _shotsText.text = _controller._player.Shots.ToString();
            _goalsText.text = _controller._player.Goals.ToString();
            _clearGoalsText.text = _controller._player.ClearGoals.ToString();
            _successText.text = ((int)success).ToString() + "%";
            _maxCombsText.text = _controller._player.MaxCombs.ToString();

            _buttonManager.OpenPanel(_menu);
        }
    }

    void OnDisable() {
        _buttonManager.CloseCurrent();
    }

    // button event
    public void Home() {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Restart() {
        _controller.StartGame();
    }
}
