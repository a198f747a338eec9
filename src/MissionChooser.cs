/*
 * Asset holding an ordered mission list that decides whether the mission at a given index may
 * start, using the "<name>_mission" saved states.
 */
using UnityEngine;

public class MissionChooser : ScriptableObject {

	public MissionSettings[] Missions;


	/// <summary>
	/// Out-of-range indices give false; a Completed mission or one without prerequisites gives
	/// true; otherwise every index in PreviousMissionsRequiredToStart must be Completed, e.g. {1,
	/// 2} with only 1 completed gives false.
	/// </summary>
	public bool CheckMissionAvaliable(int missionNumber)
	{
		if (Missions.Length <= missionNumber)
			return false;

		if (PlayerPrefs.GetString(Missions [missionNumber].name + "_mission") == "Completed")
			return true;

		if (Missions[missionNumber].PreviousMissionsRequiredToStart == null || Missions[missionNumber].PreviousMissionsRequiredToStart.Length == 0)
			return true;

		foreach (int i in Missions[missionNumber].PreviousMissionsRequiredToStart) {
			if (PlayerPrefs.GetString(Missions [i].name + "_mission") != "Completed")
				return false;		
		}
		return true;
	}
}
