using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

/// <summary>
/// One mission row. Its buttons forward to listeners set by the panel, so with no listener they
/// only play the click sound.
/// </summary>
public class TaskItem : MonoBehaviour
{
	public Text _title;
	public Text _desc;
	public Sprite[] _bonusSprites;
	public Image _bonusImage;
	public Text _bonusText;
	public GameObject _panel1;
	public GameObject _panel2;
	private TaskProfile _task;

	private Action<TaskProfile> _skipListener;
	private Action<TaskProfile> _getListener;
	private Action<TaskProfile> _goListener;

	public Action<TaskProfile> SkipListener
	{
		get
		{
			return _skipListener;
		}

		set
		{
			_skipListener = value;
		}
	}

	public Action<TaskProfile> GetListener
	{
		get
		{
			return _getListener;
		}

		set
		{
			_getListener = value;
		}
	}

	public Action<TaskProfile> GoListener
	{
		get
		{
			return _goListener;
		}

		set
		{
			_goListener = value;
		}
	}



	public void InitItem (TaskProfile t)
	{
		_task = t;

		_desc.text = _task.Describe ();
		_title.text = "Mission " + t.id.ToString ();
		// Sprites are indexed by the enum value, so their order must follow TaskBonusType.
		_bonusImage.sprite = _bonusSprites [(int)t.bonusType];
		_bonusText.text = t.bonusCount.ToString ();

		// _panel1 shows for unfinished missions and _panel2 for finished ones.
		_panel1.SetActive (!t.Finished);
		_panel2.SetActive (t.Finished);

	}


	public void GoTask()
	{
		GameSoundController.share.PlayButton ();
		if (_goListener != null)
		{
			_goListener(_task);
		}
	}

	public void Skip()
	{
		GameSoundController.share.PlayButton ();
		if (_skipListener != null)
		{
			_skipListener (_task);
		}
	}

	public void GetReward()
	{
		GameSoundController.share.PlayButton ();
		if (_getListener != null)
		{
			_getListener (_task);
		}
	}

}
