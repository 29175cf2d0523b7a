using UnityEngine;

public class CSPanelManager : MonoBehaviour {

    public PanelManager _panelManager;
    public Animator _searchPanel;
    public Animator _matchPanel;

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
                _panelManager.OpenPanel(_matchPanel);
            }
        }
        else
        {
            _panelManager.OpenPanel(_searchPanel);
        }
    }
}
