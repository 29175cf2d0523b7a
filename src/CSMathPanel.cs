/*
 * Shows one head-to-head pairing of a bracket: both player names, with the higher scorer's head
 * left white and given a medal, and the other head tinted gray. These values stay until the
 * component is disabled, which resets both slots to placeholders.
 */
using UnityEngine;
using UnityEngine.UI;

public class CSMathPanel : MonoBehaviour
{
    public Text[] _names;
    public Image[] _heads;
    public Image[] _medals;
    public Color _grayColor;

    public void SetMatchPlayer(CSMatchGroup g, string title)
    {
        _names[0].text = g.player1.name;
        _names[1].text = g.player2.name;

        // On a tie neither branch runs, so heads and medals keep their current state, such as the
        // reset done in OnDisable.
        if (g.score1 != g.score2)
        {
            if (g.score1 > g.score2)
            {
                _heads[0].color = Color.white;
                _heads[1].color = _grayColor;

                _medals[0].gameObject.SetActive(true);
                _medals[1].gameObject.SetActive(false);
            }
            else
            {
                _heads[0].color = _grayColor;
                _heads[1].color = Color.white;

                _medals[0].gameObject.SetActive(false);
                _medals[1].gameObject.SetActive(true);
            }
        }
    }

    void OnDisable()
    {
        // Always resets exactly two slots, so each array needs at least two entries.
        for(int i=0;i<2;++i)
        {
            _names[i].text = "???";
            _heads[i].color = Color.white;
            _medals[i].gameObject.SetActive(false);
        }

    }
}
