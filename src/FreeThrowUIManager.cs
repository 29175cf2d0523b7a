/*
 * Fills the free-throw result panel when it is enabled. It reads the controller's score and player
 * stats, raises the stored single-mode record if beaten, writes the figures to the texts and opens
 * the result menu. Disabling closes the menu, and the buttons go home or restart.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeThrowUIManager : MonoBehaviour {
    public FreeThrowController _controller;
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
            // Only a strictly higher score replaces the record and becomes the high score shown; a
            // tie leaves the record untouched.
            if (score > highScore) {
                GlobalData.share.SingleRecordFlush(_controller._singleType, score);
                highScore = score;
            }

            // Goal rate as a percentage, truncated when shown, e.g. 7 goals from 9 shots gives
            // 77.7 and shows 77%.
            float success = _controller._player.Goals * 100f / _controller._player.Shots;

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
