using UnityEngine;

/// <summary>
/// Turns on only the controller of the chosen play model: the tutorial, the classic match, the
/// tournament, or in single play the one matching the chosen single mode; an unknown mode turns
/// none on, and none is ever turned off here.
/// </summary>
public class ModelSelectController : MonoBehaviour
{
    public GameObject _challengeController;
    public GameObject _arcadeController;
    public GameObject _timeattackController;
    public GameObject _notmissController;
    public GameObject _freethrowController;
    public GameObject _3PointController;
    public GameObject _newGuideController;
    public GameObject _classicController;
    public GameObject _championshipsController;

    void OnEnable ()
    {
        switch (GlobalData.share._playModel)
        {
            case ControllerMode.NewGuide:
                _newGuideController.SetActive(true);
                return;
            case ControllerMode.Classic:
                _classicController.SetActive(true);
                return;
            case ControllerMode.Tourament:
                _championshipsController.SetActive(true);
                return;
        }
        switch (GlobalData.share._singleType)
        {
            case SingleType.CHALLENGE:
                _challengeController.SetActive(true);
                break;
            case SingleType.ARCADE:
                _arcadeController.SetActive(true);
                break;
            case SingleType.TIME_ATTACK:
                _timeattackController.SetActive(true);
                break;
            case SingleType.NOT_MISS:
                _notmissController.SetActive(true);
                break;
            case SingleType.FREE_THROW:
                _freethrowController.SetActive(true);
                break;
            case SingleType.THREE_POINT:
                _3PointController.SetActive(true);
                break;
            default:
                break;
        }
    }
}
