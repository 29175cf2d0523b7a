/*
 * Has an empty OnEnable hook and no other behaviour.
 */
using UnityEngine;

public class MainMenuCore : MonoBehaviour
{
    void OnEnable()
    {
    }
}
