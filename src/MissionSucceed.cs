/*
 * Success screen for the current task. It shows the bonus with a plus sign and the coin icon, or
 * the other reward icon, at native size. GoTask returns to the missions menu.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MissionSucceed : MonoBehaviour {

    public Text _rewardText;
    public Image _rewardImage;
    public Sprite[] _rewardSprite;

    void OnEnable()
    {
        var task = TaskManager.share._currentTask;
        if(task == null)
        {
            return;
        }

        _rewardText.text = "+" + task.bonusCount;
        _rewardImage.sprite = task.bonusType == TaskBonusType.Coin ? _rewardSprite[0] : _rewardSprite[1];
        _rewardImage.SetNativeSize();
    }

    public void GoTask()
    {
        GameSceneManager.share.GotoMainMenuScene(MenuType.Missions);
    }
}
