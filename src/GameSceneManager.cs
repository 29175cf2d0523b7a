/*
 * Scene switcher reached through a static share instance: Loading records the target name and
 * opens LoadingScene, while the other methods load scenes directly. On start and on each resume it
 * may force a screen resolution fitted to a 640x960 design size.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSceneManager : MonoBehaviour
{
    public static GameSceneManager share;
    
    private SMGameEnvironment _smEnvironment;
    private string _nextScene;

    public string NextScene
    {
        get
        {
            return _nextScene;
        }
        set
        {
            _nextScene = value;
        }
    }

    private int scaleWidth;
    private int scaleHeight;

    void Awake()
    {
        share = this;
    }

	void Start()
    {
        setDesignContentScale();
    }

    public void Loading(string sceneName)
    {
        NextScene = sceneName;
        SceneManager.LoadScene("LoadingScene");
    }

    public void GotoScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void GotoMainMenuScene(MenuType type = MenuType.Main)
    {
        MainMenuManager.share.currentMenu = type;
        SceneManager.LoadScene("MenuScene");
    }

    public void GotoClassicModel()
    {
    }

    public void GotoSingleModel()
    {
    }

    public void GotoChampionshipsModel()
    {
    }

    public void setDesignContentScale()
    {
        // The target size is computed only once; later calls reuse the cached scaleWidth and
        // scaleHeight.
        if (scaleWidth == 0 && scaleHeight == 0)
        {
            int sourceWidth = Screen.currentResolution.width;
            int sourceHeight = Screen.currentResolution.height;

            int resourceWidth = 640;
            int resourceHeight = 960;

            float resRatio = (float)resourceWidth / resourceHeight;
            float sourceRatio = (float)sourceWidth / sourceHeight;

            // The design rectangle grows along one axis to match the screen aspect. Example: a
            // 1080x1920 screen (ratio 0.5625) against 640/960 ≈ 0.667 takes the else branch and
            // gives resourceHeight = floor(640/0.5625) = 1137.
            if (resRatio < sourceRatio)
                resourceWidth = Mathf.FloorToInt(resourceHeight * sourceRatio);
            else if (resRatio > sourceRatio)
                resourceHeight = Mathf.FloorToInt(resourceWidth / sourceRatio);

            float ratio = (float)resourceWidth / sourceWidth;

            // Applied only when the design width is smaller than the screen width; otherwise both
            // sizes stay zero and no resolution is set.
            if (ratio < 1)
            {
                scaleWidth = resourceWidth;
                scaleHeight = resourceHeight;
            }
        }
        if (scaleWidth > 0 && scaleHeight > 0)
        {
            // Width parity flips on every call: for example, 640 becomes 641, then 640 again on
            // the next resume.
            if (scaleWidth % 2 == 0)
                scaleWidth++;
            else
                scaleWidth--;

            Screen.SetResolution(scaleWidth, scaleHeight, true);
        }
    }

    void OnApplicationPause(bool paused)
    {
        if (!paused)
        {
            setDesignContentScale();
        }
    }
}
