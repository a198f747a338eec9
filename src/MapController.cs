/*
 * Periodically has the vedushiy object announce one randomly picked city that has an opened
 * mission. It also lets callers refresh the flag of every listed city.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapController : MonoBehaviour {

	public GameObject[] CityMissions;
	public GameObject Vedushiy;
	public float VedushiyDelay;

	float _VedushiyDelay;

	List<GameObject>openedMissions = new List<GameObject>();

	public void SayMissions(){

		openedMissions.Clear ();

		foreach (GameObject missCity in CityMissions) {
			int counter = 0;
			foreach(MissionSettings settings in missCity.GetComponent<City>().missions){
				// A city qualifies if any of its missions is saved as "Opened" or has
				// MissionOpened set; a city whose missions are only completed is skipped.
				if(PlayerPrefs.GetString(settings.name + "_mission") == "Opened" || settings.MissionOpened){

					counter++;
				}
			}

			if(counter > 0){
				openedMissions.Add(missCity);
			}
		}

		if (openedMissions.Count == 0) {
			return;
		}

		// Random.Range with int arguments excludes the upper bound, so the index is always valid;
		// the empty list case has already returned.
		Vedushiy.GetComponent<vedushiy> ().SayMission (openedMissions[Random.Range(0, openedMissions.Count)]);
	}

	void Start(){

		_VedushiyDelay = VedushiyDelay;
	}

	public void UpdateCityes(){

		foreach(GameObject city in CityMissions){
			city.GetComponent<City>().UpdateFlag();
		}

	}

	void Update(){

		// The countdown drops by frame time and fires once it goes below zero, then restarts from
		// VedushiyDelay, so a delay of 5 announces roughly every 5 seconds.
		if (_VedushiyDelay < 0) {
			_VedushiyDelay = VedushiyDelay;
			SayMissions();
		} else {
			_VedushiyDelay -= Time.deltaTime;
		}
	}
}
