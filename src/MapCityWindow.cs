/*
 * Drives a city's mission panel on the map: SetInfo stores the city's missions, and InitMissions
 * rebuilds one CityWindowMissionItem per mission inside MissionsGrid, then clicks the
 * highest-indexed opened one. MissionClicked records the given mission as currentMission and tints
 * every other item with UnselectedMissionShader. currentMission is the shared state that
 * OnClickEquip, OnClickPlayGame and OnClickUnlockCurrentMission act on. Playing either loads scene
 * 2 with the mission number saved under LevelToLoad, sometimes after a timed text overlay, or, for
 * a locked mission, swaps to the unlock window, which spends hard currency and marks the mission
 * Opened in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class MapCityWindow : MonoBehaviour
{
	public Text CityName;
				
	/// <summary>
	/// Missions of the city last passed to SetInfo; InitMissions rebuilds from it, and each
	/// mission's save key is its asset name plus "_mission".
	/// </summary>
	private MissionSettings[] thisCityMissions;

	/// <summary>
	/// Shader handed to every mission item except the selected one in MissionClicked.
	/// </summary>
	public Shader UnselectedMissionShader;

	public GameObject MissionsWindow;
	public GameObject MissionOpenerWindow;
	[Header("missions")]
	public GameObject MissionsGrid;
	public GameObject MissionPrefab;
	/// <summary>
	/// Items built by the latest InitMissions, in the same order as thisCityMissions; cleared and
	/// refilled on each rebuild.
	/// </summary>
	public List<CityWindowMissionItem> MissionObjects = new List<CityWindowMissionItem>();

	/// <summary>
	/// Mission that the play, equip and unlock actions apply to; SetInfo sets it to the first
	/// mission and MissionClicked replaces it.
	/// </summary>
	private MissionSettings currentMission;

	[Header("Mission Unlocker")]
	public Image  MisionOpenerPreviewSprite;
	public Text UnlockLabel;

	public void OpenMissionsWindow()
	{
		Debug.Log ("MapCityWindows@ metod: OpenMissionsWindow()");

		GetComponent<WindowsAnimation> ().OpenWindow ();
	}

	public void CloseMissionsWindow()
	{
		Debug.Log ("MapCityWindows@ metod: CloseMissionsWindow()");
		GetComponent<WindowsAnimation> ().CloseWindow ();
	}

	/// <summary>
	/// Needs at least one mission, because element 0 is read before the items are built.
	/// </summary>
	public void SetInfo(string cityName, MissionSettings[] missions)
	{
		Debug.Log ("MapCityWindow@ metod:SetInfo(string cityName, MissionSettings[] missions)");

		CityName.text = cityName;

		thisCityMissions = missions;

		currentMission = thisCityMissions [0];
	
		InitMissions();
	}

	IEnumerator waiter()
	{
		yield return new WaitForEndOfFrame ();

		InitMissions();
	}

	/// <summary>
	/// Rebuilds the mission row from thisCityMissions, so SetInfo must have run first.
	/// </summary>
	private void InitMissions()
	{
		Debug.Log ("MapCityWindow@ metod:InitMissions()");

		// Unity defers Destroy to the end of the frame, so the list is cleared right away to keep
		// old items out of the selection below and out of MissionClicked.
		foreach (CityWindowMissionItem mission in MissionObjects) {
			Destroy (mission.gameObject);
		}
		MissionObjects.Clear ();

		// Starts at 0 so the first mission is selected when none counts as opened; a later opened
		// mission overwrites an earlier one, e.g. with missions 0 and 2 opened out of four, item 2
		// is clicked.
		int currentOpenedMission = 0;

		for (int i = 0; i < thisCityMissions.Length; i++) {
			CityWindowMissionItem newMissionObj = Instantiate (MissionPrefab, transform.position, Quaternion.Euler(Vector3.zero), MissionsGrid.transform).GetComponent <CityWindowMissionItem>();

			newMissionObj.SetInfo (thisCityMissions [i], this);

			MissionObjects.Add (newMissionObj);

			// A mission counts as opened either by its asset flag or by the saved "<name>_mission"
			// key; OnClickPlayGame also plays a completed one.
			if (thisCityMissions[i].MissionOpened || PlayerPrefs.GetString(thisCityMissions [i].name + "_mission") == "Opened") 
			{
				currentOpenedMission = i;
			}
		}
		MissionObjects [currentOpenedMission].OnClickMission ();

		RectTransform missionGridRect = MissionsGrid.GetComponent<RectTransform> ();

		// Sizes the grid as one row: with 4 missions and a 200 by 150 cell, the rect becomes 800
		// by 150.
		missionGridRect.sizeDelta = new Vector2(thisCityMissions.Length * 
			missionGridRect.GetComponent<GridLayoutGroup> ().cellSize.x, 
			missionGridRect.GetComponent<GridLayoutGroup> ().cellSize.y);
	}

	/// <summary>
	/// Compares by reference against each item's currentMission, so only the item holding this
	/// exact asset is given a null shader.
	/// </summary>
	public void MissionClicked(MissionSettings mission)
	{
		Debug.Log ("MapCityWindow@ metod: MissionClicked(MissionSettings mission) name: " + mission.name);
		currentMission = mission;

		foreach (CityWindowMissionItem missionWindow in MissionObjects) {
			if (missionWindow.currentMission != mission) {
				missionWindow.SetSpriteShader (UnselectedMissionShader);
			} else {
				missionWindow.SetSpriteShader (null);
			}
		}
	}

	/// <summary>
	/// Opens the shop with the selected mission's Player as the preview, and flags the shop so its
	/// Exit reopens this window.
	/// </summary>
	public void OnClickEquip()
	{
		Debug.Log ("MapCityWindow@ metod:OnClickEquip()");

		MapUI.Instance.ShowShopWindow (currentMission.Player);

		MapUI.Instance.Shop.SetOpenFromCityWindow (true);
	}

	public void OnClickPlayGame()
	{
		Debug.Log ("MapCityWindow@ metod:OnClickPlayGame() mission: " + currentMission.name);

		string missionState = PlayerPrefs.GetString (currentMission.name + "_mission");

		// Playable when the save says Opened or Completed or the asset flag is set; otherwise the
		// unlock window opens instead.
		if (missionState == "Opened" || missionState == "Completed" || currentMission.MissionOpened)
		{			
			// With zero or fewer lives the level is not loaded; this window closes and the lives
			// shop opens.
			if (PlayerDataHandler.GetCurrentHealthAmount () <= 0) {
				CloseMissionsWindow ();
				MapUI.Instance.OpenLivesWindow ();
			} else {
				LoadLevel ();
			}
		} else {
			OpenLevelOpener ();
		}
	}

	/// <summary>
	/// When MapUI.shopBro is set, loading waits behind ShowGopBeforeMission, which is started on
	/// MapUI so that object hosts the coroutine; otherwise the level loads at once.
	/// </summary>
	private void LoadLevel()
	{
		if(MapUI.Instance.shopBro)
        MapUI.Instance.StartCoroutine(ShowGopBeforeMission());
        else
        {
            int levelNumber = 0;

            // The mission asset name must parse as an integer, e.g. "7" stores 7 under LevelToLoad
            // before scene index 2 loads; a non-numeric name loads nothing.
            if (int.TryParse(currentMission.name, out levelNumber))
            {
                PlayerPrefs.SetInt("LevelToLoad", levelNumber);
                SceneManager.LoadScene(2);
            }

        }

		// Runs on both branches, so in the delayed case the banner is hidden before the overlay
		// wait starts.
		AdMobScript.HideAdmobBanner ();
	}

    IEnumerator ShowGopBeforeMission()
    {
        string textinbro = string.Empty;
        float loopTime = 0f;
        // Random.Range with int arguments excludes the upper bound, so rnd is 1 to 5 and every
        // case below is reachable.
        int rnd = Random.Range(1, 6);
        switch(rnd)
        {
            // Each case pairs one fixed line of text with its own wait in seconds.
            case 1:
                {
                    textinbro = "БРАТ ЗА БРАТА, ТАК ЗА ОСНОВУ ВЗЯТО.";
                   loopTime = 2.73f;
                    break;
                }
            case 5:
                {
                    textinbro = "ЗА МАМУ И ДВОР СТРЕЛЯЮ В УПОР.";
                    loopTime = 2.10f;
                    break;
                }
            case 2:
                {
                    textinbro = "ДА И ВСЕ РАВНО НА ТО,ЧТО НЕ БОГАТ...\nЗАТО ЕСТЬ ДУША,ЗАТО ЕСТЬ БРАТ.";
                    loopTime = 5.95f;
                    break;
                }
            case 4:
                {
                    textinbro = "СПАСИБО МАТЕРИ С ОТЦОМ, ЧТО Я РОДИЛСЯ ПАЦАНОМ.";
                    loopTime = 4.10f;
                    break;
                }

            case 3:
                {
                    textinbro = "ПУСТЬ ОНИ КАЙФУЮТ ЗА ДЕНЬГИ РОДИТЕЛЕЙ, А МЫ ПОДНИМЕМСЯ ЧУТЬ ПОЗЖЕ, ЗАТО САМИ.";
                    loopTime = 5.78f;
                    break;
                }
        }


        MapUI.Instance.BroObj.SetActive(true);
        MapUI.Instance.BroText.text = textinbro;

        // Loading waits for the chosen loopTime, e.g. 2.10 seconds for case 5, then repeats the
        // integer-name check used by LoadLevel.
        yield return new WaitForSeconds(loopTime);
        int levelNumber = 0;

        if (int.TryParse(currentMission.name, out levelNumber))
        {
            PlayerPrefs.SetInt("LevelToLoad", levelNumber);
            SceneManager.LoadScene(2);
        }

    }

	public void CloseMissionOpener()
	{
		Debug.Log ("MapCityWindow@ metod:CloseMissionOpener()");

		MissionOpenerWindow.GetComponent<WindowsAnimation> ().CloseWindow ();
	}

	public void OpenMissionOpener()
	{
		Debug.Log ("MapCityWindow@ metod:OpenMissionOpener()");

		MissionOpenerWindow.GetComponent<WindowsAnimation> ().OpenWindow ();
	}

	/// <summary>
	/// Fills the unlock window with the mission's long preview and its OpenCost before swapping
	/// windows.
	/// </summary>
	private void OpenLevelOpener()
	{
		Debug.Log ("MapCityWindow@ metod:OpenLevelOpener()");

		MisionOpenerPreviewSprite.sprite = currentMission.PreviewSpriteLong;
		UnlockLabel.text = "разблокировать: " + currentMission.OpenCost.ToString () + "$";

		CloseMissionsWindow ();
		OpenMissionOpener ();
	}

	public void OnClickUnlockCurrentMission()
	{
		Debug.Log ("MapCityWindow@ metod:OnClickUnlockCurrentMission()");

		// SpendSomeHard reports whether the cost was paid; on false nothing changes and the unlock
		// window stays open.
		if (PlayerDataHandler.SpendSomeHard (currentMission.OpenCost)) {
			
			MapUI.Instance.UpdateGoldAndHardValues ();

			// Writing Opened makes the mission count as opened in InitMissions and playable in
			// OnClickPlayGame.
			PlayerPrefs.SetString (currentMission.name + "_mission", "Opened");
			Debug.Log (PlayerPrefs.GetString (currentMission.name + "_mission"));
			FindObjectOfType<MapController> ().UpdateCityes ();

			CloseMissionOpener ();
			// The rebuild selects the newly opened mission when it is the highest-indexed opened
			// one.
			InitMissions ();
			OpenMissionsWindow ();
		}
	}


}
