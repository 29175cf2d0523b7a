/*
 * Failure screen for the current task. It shows the task's description, reward and skip cost, and
 * offers Home, Retry through GameController.StartGame, or Skip. If the player has enough coins,
 * Skip pays the skip cost, marks the bonus as collected, grants the reward in its currency and
 * returns to the missions menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionFailed : MonoBehaviour {

    public Text _descText;
    public Text _rewardText;
    public Text _skipCostText;
    public Image _rewardImage;
    public Sprite[] _rewardSprite;

    void OnEnable()
    {
        var task = TaskManager.share._currentTask;
        if (task == null)
        {
            return;
        }

        _descText.text = task.Describe();
        _rewardText.text = task.bonusCount.ToString();
        _skipCostText.text = task.skipCost.ToString();

        _rewardImage.sprite = task.bonusType == TaskBonusType.Coin ? _rewardSprite[0] : _rewardSprite[1];
    }

    public void Home()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }

    public void Skip()
    {
        var task = TaskManager.share._currentTask;
        int coin = GlobalData.share.GetUserMoney(MoneyType.Coin);
        // With too few coins, returns without any feedback.
        if (coin < task.skipCost)
        {
            return;
        }
        GlobalData.share.AddUserMoney(MoneyType.Coin, -task.skipCost);
        task.GetBonus = true;

        // Example: a skip cost of 50 and a coin bonus of 100 leave the player 50 coins ahead.
        if (task.bonusType == TaskBonusType.Cash)
        {
            GlobalData.share.AddUserMoney(MoneyType.Cash, task.bonusCount);
        }
        else if (task.bonusType == TaskBonusType.Coin)
        {
            GlobalData.share.AddUserMoney(MoneyType.Coin, task.bonusCount);
        }

        GameSceneManager.share.GotoMainMenuScene(MenuType.Missions);
    }

    public void Retry()
    {
        GameController.share.StartGame();
    }
}
