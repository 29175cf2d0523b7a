/*
 * A one-shot text dialog: it centers itself on start, shows the text passed in, and destroys its
 * own GameObject once deactivated, which CloseDialog does after playing a button sound.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TextDialogPanel : MonoBehaviour, IPointerClickHandler {

    public Text _tipsText;

    /// <summary>
    /// Any deactivation, not only CloseDialog, destroys the dialog, so it cannot be shown again.
    /// </summary>
    void OnDisable() {
        Destroy(gameObject);
    }

    void Start() {
        transform.localPosition = Vector3.zero;
        transform.localScale = Vector3.one;

        RectTransform rect = gameObject.GetComponent<RectTransform>();
        rect.sizeDelta = new Vector2(4, 4);
    }

    public void SetText(string text) {
        _tipsText.text = text;
    }

    // button eveant
    public void CloseDialog() {
        GameSoundController.share.PlayButton();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The empty handler makes this object take the clicks that land on it instead of passing them
    /// to click handlers on its parents.
    /// </summary>
    void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
    }
}
