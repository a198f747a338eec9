using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map's presenter: calls the player to a city that has an opened mission.
/// </summary>
public class vedushiy : MonoBehaviour
{
    public Text SpeechText;

    public void SayMission(GameObject city)
    {
        string cityName = city.GetComponent<City>().cityName;
        SpeechText.text = "Братан, в городе " + cityName + " нужна помощь!";
    }
}
