/*
 * Shows the stored record for each of the six single types and starts the chosen mode's scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SinglePlayerPage : MonoBehaviour {
	
    public Text[] records;

    void OnEnable() {
        // Casts 0 to 5 to SingleType, CHALLENGE through THREE_POINT, so records needs six entries.
        for (int i = 0; i < 6; i++) {
            int record = GlobalData.share.GetSingleRecord((SingleType)i);
            records[i].text = record.ToString();
        }
    }

    public void GotoScene(int type) {
        TaskManager.share._currentTask = null;
        GlobalData.share._playModel = ControllerMode.Single;
        GlobalData.share._singleType = (SingleType)type;
        // The scene number is the type clamped to 0–4 plus one, e.g. type 0 loads S1, and types 4
        // and 5 both load S5.
        GlobalData.share.GameSceneID = Mathf.Clamp(type, 0, 4) + 1;

        GameSceneManager.share.Loading("S" + GlobalData.share.GameSceneID);
    }
}
