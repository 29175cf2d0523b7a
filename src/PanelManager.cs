using UnityEngine;

/// <summary>
/// Keeps one panel open: opening a panel closes the one open before. A sub panel opens over the
/// current one without closing it.
/// </summary>
public class PanelManager : MonoBehaviour
{
    private Animator _currentPanel;

    public void OpenPanel(Animator anim)
    {
        if (anim == _currentPanel)
            return;

        CloseCurrent();
        anim.gameObject.SetActive(true);
        anim.SetBool("Open", true);
        _currentPanel = anim;
    }

    public void OpenSubPanel(Animator anim)
    {
        anim.gameObject.SetActive(true);
        anim.SetBool("Open", true);
    }

    public void CloseSubPanel(Animator anim)
    {
        anim.SetBool("Open", false);
        anim.gameObject.SetActive(false);
    }

    public void CloseCurrent()
    {
        if (_currentPanel == null)
            return;

        _currentPanel.SetBool("Open", false);
        _currentPanel.gameObject.SetActive(false);
        _currentPanel = null;
    }

    /// <summary>
    /// No close animation plays here, so this closes the same way as CloseCurrent.
    /// </summary>
    public void CloseCurrentImmediate()
    {
        CloseCurrent();
    }
}
