using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Lives on the kept Global object. Once MenuScene has loaded, it opens the menu panel named for
/// currentMenu through Canvas/MenuManager and plays the menu music.
/// </summary>
public class MainMenuManager : MonoBehaviour
{
    public static MainMenuManager share;

    public MenuType currentMenu = MenuType.Main;

    /// <summary>
    /// Canvas children in MenuType order: Main, Missions, CSMath, ClassicSelect, SinglePalyer.
    /// </summary>
    private static string[] _menuNames = { "Main", "Missions", "CS_Match", "Classic_Select", "Single_Player" };

    void Awake()
    {
        share = this;
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.name != "MenuScene")
            return;

        Transform canvas = GameObject.FindGameObjectWithTag("Canvas").transform;
        PanelManager menuMgr = canvas.Find("MenuManager").GetComponent<PanelManager>();
        menuMgr.OpenPanel(canvas.Find(_menuNames[(int)currentMenu]).GetComponent<Animator>());
        GameBMGController.share.PlayOutGame();
    }
}
