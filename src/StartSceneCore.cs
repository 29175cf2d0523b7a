using UnityEngine;
using System.Collections;

public class StartSceneCore : MonoBehaviour
{
	public GameObject _globalData;

	void Start () {
		if (_globalData != null)
		{
			DontDestroyOnLoad (_globalData);
		}

		// New_Guide defaults to 1, so a first launch with no saved key opens the guide in scene
		// S3.
		if (PlayerPrefs.GetInt ("New_Guide", 1) == 1)
		{
			GlobalData.share._playModel = ControllerMode.NewGuide;
			GameSceneManager.share.Loading ("S3");
		}
		else
		{
			GameSceneManager.share.GotoMainMenuScene (MenuType.Main);
		}

        BuglyAgent.ConfigDebugMode(true);
        BuglyAgent.EnableExceptionHandler();
    }

	IEnumerator Wait()
	{
		yield return new WaitForSeconds (3);
		GameSceneManager.share.GotoMainMenuScene (MenuType.Main);
	}
}
