/*
 * On enable, shows the controller's current round number and, after a short delay, starts play on
 * the controller.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class CSRoundPanel : MonoBehaviour {

    public ChampionshipsController _controller;
    public Text _roundText;

    void OnEnable ()
    {
        _roundText.text = "Round " + _controller.Round;
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        // The delay is 2 seconds times Time.timeScale, counted in scaled time.
        yield return new WaitForSeconds(2f * Time.timeScale);
        _controller.Play();
    }

}
