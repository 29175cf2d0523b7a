using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CSPanelManager : MonoBehaviour {

    public PanelManager _panelManager;
    public Animator _searchPanel;
    public Animator _matchPanel;
    public CircularRolling _matcher;
    public CSMathPanel[] _mathPanels;
    public GameObject _playButton;
    public GameObject _endButton;

    // Indexed by the round's group count less one: 1 group is the final, 4 the quarterfinal.
    private static string[] _roundTitles = { "Final", "Semifinal", "", "Quarterfinal" };

    /// <summary>
    /// With a match core present, the match panel opens only once its status has left CSStatus.NONE;
    /// with no core, the search panel opens.
    /// </summary>
    void OnEnable()
    {
        if(CSMatchCore.share != null)
        {
            if(CSMatchCore.share.Status != CSStatus.NONE)
            {
                OpenMatchPanel();
            }
        }
        else
        {
            _panelManager.OpenPanel(_searchPanel);
            StartCoroutine(Search());
        }
    }

    /// <summary>
    /// Takes the entry fee and draws the bracket at once; the bracket shows when the search is over.
    /// </summary>
    IEnumerator Search()
    {
        GlobalData.share.AddUserMoney(MoneyType.Coin, -GlobalData.share.GetTouramentEntryFee(GlobalData.share.GameSceneID - 1));
        GlobalData.share.AddCSMatchCore();
        GameBMGController.share.PlaySearching();

        yield return new WaitUntil(() => { return _matcher.matchOver; });

        GameBMGController.share.PlayOutGame();
        OpenMatchPanel();
    }

    /// <summary>
    /// One panel per group of the current round (after the end, of the last round played); Play
    /// while the tournament runs, End once it has ended.
    /// </summary>
    private void OpenMatchPanel()
    {
        _panelManager.OpenPanel(_matchPanel);

        List<CSMatchGroup> groups = CSMatchCore.share.Groups;
        for (int i = 0; i < _mathPanels.Length; ++i)
        {
            _mathPanels[i].gameObject.SetActive(i < groups.Count);
            if (i < groups.Count)
            {
                _mathPanels[i].SetMatchPlayer(groups[i], _roundTitles[groups.Count - 1]);
            }
        }

        bool isEnd = CSMatchCore.share.Status == CSStatus.END;
        _playButton.SetActive(!isEnd);
        _endButton.SetActive(isEnd);
    }

    public void Play()
    {
        GlobalData.share._playModel = ControllerMode.Tourament;
        GameSceneManager.share.Loading("S" + GlobalData.share.GameSceneID.ToString());
    }

    public void End()
    {
        GlobalData.share.RemoveCSMatchCore();
        GameSceneManager.share.GotoMainMenuScene(MenuType.Main);
    }
}
