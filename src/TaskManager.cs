using UnityEngine;

/// <summary>
/// Holds the mission launched from the task panel. It is cleared on Start.
/// </summary>
public class TaskManager : MonoBehaviour
{
	public static TaskManager share;

	public TaskProfile _currentTask = null;

	void Awake () {
		share = this;
	}

	void Start () {
		_currentTask = null;
	}
}
