/*
 * One mission entry in the city window: SetInfo stores the mission and its window, then sets the
 * lock overlay, the completion overlay and the preview sprite; a click hands the mission back to
 * the window.
 */
using UnityEngine;
using UnityEngine.UI;

public class CityWindowMissionItem : MonoBehaviour {

    public GameObject MissionCompletedGO,MissionClosedGO;
    public Image MissionState;
    public Image MissionBGSprite;
    public GameObject DragScroll;

    public MissionSettings currentMission;
    public MapCityWindow cityWindow;

    public void SetSprite(float dimension) {
    }

    public void SetDragScrollView(UIScrollView view) {
    }

    public void SetInfo(MissionSettings mission,MapCityWindow window) {

        cityWindow = window;
        currentMission = mission;

		// The closed overlay hides when the saved key "<name>_mission" reads Opened or the asset
		// marks the mission opened.
		if (PlayerPrefs.GetString (currentMission.name + "_mission") == "Opened" || currentMission.MissionOpened) {
			MissionClosedGO.SetActive (false);
		} else {
			MissionClosedGO.SetActive (true);
		}


        // Completed is checked second, so it overrides the lock state and also shows the completed
        // overlay.
        if (PlayerPrefs.GetString(currentMission.name + "_mission") == "Completed")
        {
            MissionClosedGO.SetActive(false);
            MissionCompletedGO.SetActive(true);

        }

        MissionState.sprite = currentMission.PreviewSprite;

    }

    public void SetSpriteShader(Shader mat) {

        // Only whether the argument is null matters: null gives full colour, and any shader dims
        // the image to half.
        if (mat == null)
            MissionState.color = new Color(1, 1, 1, 1);
        else
            MissionState.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    public void OnClickMission() {
        Debug.Log("CityWindowMissionItem@ metod: OnClickMission() : " + currentMission.name);
        cityWindow.MissionClicked(currentMission);
    }
}
