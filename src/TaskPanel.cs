using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TaskPanel : MonoBehaviour
{
	public GameObject _textDialog;
	public GameObject _confirmDialog;


	public GameObject _taskItemPrefab;
	public ScrollRect _scroll;

	private TaskProfile _task;

	private PanelManager _menuMgr;
	private PanelManager _shopPanelMgr;
	private Animator _shopMenu;
	private Animator _goldPanel;

	private int _itemMax = 6;

	/// <summary>
	/// Needs an object tagged "Canvas" with MenuManager, Shop/ShopPanelManager and Shop/Panel_Gold.
	/// If any is absent, this throws.
	/// </summary>
	void Awake ()
	{
		GameObject go = GameObject.FindGameObjectWithTag ("Canvas");
		_menuMgr = go.transform.Find ("MenuManager").gameObject.GetComponent<PanelManager> ();

		_shopMenu = go.transform.Find ("Shop").GetComponent<Animator> ();
		_shopPanelMgr = _shopMenu.transform.Find ("ShopPanelManager").GetComponent<PanelManager> ();
		_goldPanel = _shopMenu.transform.Find ("Panel_Gold").GetComponent<Animator> ();
	}

	void OnEnable ()
	{
		RefreshList ();
	}

    private List<GameObject> _itemList = new List<GameObject>();
	public void RefreshList ()
	{
		foreach (GameObject go in _itemList)
		{
			DestroyImmediate (go);
		}
		_itemList.Clear ();
		_scroll.verticalNormalizedPosition = 1;
		if (Task.all.Count > 0)
		{
			int page = 1;
			bool findMission = true;
			// Walks ids in pages of _itemMax and stops after the first page holding an unclaimed
			// mission. With ids 1–14 and 1–8 claimed, page 2 shows 9–12.
			while (findMission && _itemMax * (page - 1) < Task.all.Count)
			{
				int index = 1 + _itemMax * (page - 1);
				index = Mathf.Clamp (index, 1, Task.all.Count);

				int end = index + _itemMax;
				// Clamping to Count + 1 ends the last page at the highest id. This relies on ids
				// running 1..Count with no gaps.
				end = Mathf.Clamp (end, 1, Task.all.Count + 1);

				for (int i = index; i < end; i++)
				{
					if (!Task.all [i].GetBonus)
					{
						findMission = false;

						GameObject go = Instantiate (_taskItemPrefab);

						go.transform.SetParent (_scroll.content);
                        go.transform.localScale = Vector3.one;
                        go.transform.localPosition = Vector3.zero;
                        _itemList.Add(go);

						TaskItem item = go.GetComponent<TaskItem> ();
						item.InitItem (Task.all [i]);

						item.GoListener = GoTask;
						item.GetListener = GetReward;
						item.SkipListener = SkipTask;
					}
				}

				page += 1;
			}
		}
	}

	public void GoTask (TaskProfile task)
	{
		_task = task;
		TaskManager.share._currentTask = _task;

		GlobalData.share._singleType = _task.singleType;

		int id = (int)_task.singleType;

		GlobalData.share._playModel = ControllerMode.Single;

		// The scene number is the mode enum value clamped to 1..5, loaded as "S" + number.
		GlobalData.share.GameSceneID = Mathf.Clamp (id, 1, 5);
		GameSceneManager.share.Loading ("S" + GlobalData.share.GameSceneID.ToString ());
	}

	public void GetReward (TaskProfile task)
	{
		_task = task;
		// The mission is marked claimed before paying. Cash pays cash, Coin pays coins, and other
		// bonus types pay nothing here.
		task.GetBonus = true;

		if(task.bonusType == TaskBonusType.Cash)
		{
			GlobalData.share.AddUserMoney (MoneyType.Cash ,task.bonusCount);
		}
		else if(task.bonusType == TaskBonusType.Coin)
		{
			GlobalData.share.AddUserMoney (MoneyType.Coin ,task.bonusCount);
		}


		RefreshList ();
	}

	public void SkipTask (TaskProfile task)
	{
		_task = task;

		GameObject dialogObj = Instantiate (_confirmDialog);
		ConfirmDialog dialog = dialogObj.GetComponent<ConfirmDialog> ();
		dialog.transform.parent = this.transform;
		dialog.SetContent ("Are you sure to pay  <color=#c3ff55>" + task.skipCost.ToString () + "</color>  coins to skip this mission?");

		dialog.AddConfirmListener (SkipDialogConfirmCallback);
		dialog.AddCancelListener (SkipDialogCancelCallback);
	}

	public void SkipDialogConfirmCallback (GameObject dialog)
	{
		int coin = GlobalData.share.GetUserMoney (MoneyType.Coin);

		// With too few coins, the gold shop opens and the dialog stays up.
		if (coin < _task.skipCost)
		{
			_menuMgr.OpenSubPanel (_shopMenu);
			_shopPanelMgr.OpenPanel (_goldPanel);
		}
		else
		{
			GlobalData.share.AddUserMoney (MoneyType.Coin, -_task.skipCost);

			// A skipped mission counts as claimed, so it drops out of the list.
			_task.GetBonus = true;
			RefreshList ();

			dialog.SetActive (false);
		}
	}

	public void SkipDialogCancelCallback (GameObject dialog)
	{
	}

}
