/*
 * Fills the pause panel with the current single-mode stats, then pauses the game. Every button
 * resumes the game first, then leaves to the main menu, restarts the game or just carries on.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePauseUIManager : MonoBehaviour {
    public Text[] _infoTexts;

    void OnEnable() {
        SingleModelController controller = (SingleModelController)GameController.share;

        int highScore = GlobalData.share.GetSingleRecord(controller._singleType);
        float success = 0;
        if (controller._player.Shots != 0) {
            success = controller._player.Goals * 100f / controller._player.Shots;
        }

        // Same eight-slot layout as the game-over panel, with the score in slots 0 and 6.
        int index = 0;
        _infoTexts[index++].text = controller._player.Score.ToString();
        _infoTexts[index++].text = highScore.ToString();
        _infoTexts[index++].text = controller._player.Shots.ToString();
        _infoTexts[index++].text = controller._player.Goals.ToString();
        _infoTexts[index++].text = controller._player.ClearGoals.ToString();
        _infoTexts[index++].text = ((int)success).ToString() + "%";
        _infoTexts[index++].text = controller._player.Score.ToString();
        _infoTexts[index++].text = controller._player.MaxCombs.ToString();

        // Pausing comes after the texts are filled, and each button below calls Resume before
        // anything else so the game is not left paused.
        controller.Pause();

        GameSDKManager.share.ShowPauseInterstitial(0);
    }

    // button event ---------------------------------------
    public void Home() {
        GameController.share.Resume();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Replay() {
        GameController.share.Resume();
        GameController.share.StartGame();
    }

    public void Continue() {
        GameController.share.Resume();
    }
}
