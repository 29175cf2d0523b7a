/*
 * A confirm and cancel dialog that destroys its own GameObject whenever it is disabled, so each
 * instance is used once. Confirm only calls its listener and leaves closing to that listener.
 * Cancel hides the dialog, which queues its destruction, then calls the cancel listener with the
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmDialog : MonoBehaviour {

    public Text _content;
    private System.Action<GameObject> _confirmListener;
    private System.Action<GameObject> _cancelListener;

    void OnDisable()
    {
        Destroy(gameObject);
    }

    void Start()
    {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        var rectTrans = gameObject.GetComponent<RectTransform>();
        rectTrans.sizeDelta = new Vector2(4, 4);
    }

    public void SetContent(string desc)
    {
        _content.text = desc;
    }

    /// <summary>
    /// Replaces any earlier listener instead of adding to it; the same holds for the cancel
    /// listener.
    /// </summary>
    public void AddConfirmListener(System.Action<GameObject> listener)
    {
        this._confirmListener = listener;
    }

    public void AddCancelListener(System.Action<GameObject> listener)
    {
        this._cancelListener = listener;
    }

    public void ConfirmCallback()
    {
        GameSoundController.share.PlayButton();

        if (_confirmListener != null)
        {
            _confirmListener(gameObject);
        }
    }

    public void CancelCallBack()
    {
        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);

        if (_cancelListener != null)
        {
            _cancelListener(gameObject);
        }
    }
}
