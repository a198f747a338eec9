/*
 * Shows one of three flag objects for a map city, chosen from its missions' saved and configured
 * state. A click is forwarded to the map UI's city window along with this city's name and
 * missions.
 */
using UnityEngine;

public class City : MonoBehaviour
{

    public MissionSettings[] missions;

    public string cityName;

    public GameObject InactiveGO, ActiveGO, CompletedGO;

    void Start () {

        UpdateFlag();
    }

    public void UpdateFlag()
    {
        SetFlag();
    }

    void SetFlag()
    {
        InactiveGO.SetActive(true);
        ActiveGO.SetActive(false);
        CompletedGO.SetActive(false);

        // Missions are checked in array order, and each match overwrites the flag, so the last
        // matching mission decides. A saved "Completed" shows the completed flag; "Opened" or
        // MissionOpened shows the active one. With no match, the inactive flag set above stays.
        foreach (var mission in missions)
        {
            var check = PlayerPrefs.GetString(mission.name + "_mission");
            if (mission.MissionOpened)
            {
                ActiveGO.SetActive(true);
                InactiveGO.SetActive(false);
                CompletedGO.SetActive(false);
            }
            if (check == "Opened")
            {
                ActiveGO.SetActive(true);
                InactiveGO.SetActive(false);
                CompletedGO.SetActive(false);
            }
            else if (check == "Completed")
            {
                InactiveGO.SetActive(false);
                ActiveGO.SetActive(false);
                CompletedGO.SetActive(true);
            }
        }
    } 

    public void OnCityClicked()
    {
        Debug.Log("City@ metod: OnCityClicked() City: " + cityName);
        MapUI.Instance.OpenCityWindow(cityName, missions);
    }
}
