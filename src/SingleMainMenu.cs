/*
 * Sets up the single-mode menu on start by switching on the panels that fit the chosen single type
 * and showing the player's name.
 */
using UnityEngine;
using UnityEngine.UI;

public class SingleMainMenu : MonoBehaviour {

    public GameObject _timePanel;
    public GameObject _ballPanel;
    public GameObject _targetPanel;

    public Text _playerName;

    // Use this for initialization
    void Start() {
        SingleType singleType = GlobalData.share._singleType;
        if (singleType == SingleType.CHALLENGE) {
            _targetPanel.SetActive(true);
        }

        // Challenge, time attack and three point get the time panel; every other type, NONE
        // included, gets the ball panel. Panels are only switched on here, never off.
        if (singleType == SingleType.CHALLENGE
            || singleType == SingleType.TIME_ATTACK
            || singleType == SingleType.THREE_POINT) {
            _timePanel.SetActive(true);
        } else {
            _ballPanel.SetActive(true);
        }

        _playerName.text = GlobalData.share.Player.name;
    }
}
