/*
 * Fills the mission briefing with the current task's description, reward count and reward icon,
 * using index 0 for coin rewards and index 1 for any other type. Its Play button starts the
 * single-mode game at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionDisplay : MonoBehaviour {

    public Text _descText;
    public Text _rewardText;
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

        _rewardImage.sprite = task.bonusType == TaskBonusType.Coin ? _rewardSprite[0] : _rewardSprite[1];
    }

    public void Play()
    {
        var smc = (GameController.share as SingleModelController);

        smc.PlayImmediate();
    }
}
