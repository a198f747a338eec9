/*
 * Runs the map scene's interface: Start plays the main theme, shows a timed loading overlay, seeds
 * starting player data on a fresh save, fills the currency and lives labels, shows the difficulty
 * and sets up Unity Ads. Other scripts reach it through the static Instance, which opens the city,
 * shop, lives, constructor, promo and money windows and holds the overlay objects shown before a
 * mission. Update rewrites the gold and hard currency labels every frame, so spending elsewhere
 * shows up without an explicit refresh. A finished rewarded video grants HardADSReward and
 * GoldADSReward.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using System.Collections;

public class MapUI : MonoBehaviour
{

    /// <summary>
    /// When true, MapCityWindow shows a timed text overlay on BroObj before loading a mission.
    /// </summary>
    public bool shopBro;
	public Text DiffName;	
	public GameObject LoadingObj;
	public Text LoadingLabel;

	private static MapUI _instance;

	public MapCityWindow CityWindow;
	
	public GameObject ShopWindow;
	public ShopWindow Shop;
	private GameObject heroObj;
	private GameObject shopgo;

	public EquipWindow EquipWindow;

	public SettingsWindo SettingsWindow;
	
	public AddMoneyWindow BuyWindow;

	public GameObject LivesWindow;

	public GameObject Windows;
	public GameObject Constructor_prefab;
	public ConstructorWindow Constructor;
	public ConstructorBuyWindow ConstructorBuy;

	public PromocodeWindow PromocodeWindow;

	public int GoldADSReward;
	public int HardADSReward;



    public GameObject BroObj;
    public Text BroText;

	[Header("Labels")]
	public Text GoldLabel;
	public Text HardLabel;
	public Text LivesLabel;



	void Update ()
	{
		UpdateGoldAndHardValues ();
	}

	void Start ()
	{
		LevelAudio.Instance.PlayMusic (LevelAudio.Music.MainTheme);

		StartCoroutine (loadingHolder ());

		// Runs before the label refresh, so a fresh save shows the seeded amounts.
		SetPlayerStarterData ();

		UpdateGoldAndHardValues ();
		UpdateLivesValues ();

		SetDiff ();

		string gameId = "YOUR_UNITY_ADS_GAME_ID";

		if (!Advertisement.isInitialized) {
			Advertisement.Initialize (gameId);
		} else {
			Debug.LogError ("UnityADS not inicialised!");
		}
	}

	/// <summary>
	/// A stored difficulty of 0 is shown as 1.
	/// </summary>
	private void SetDiff()
	{
		int diff = PlayerDataHandler.LastDifficulty;

		if (diff == 0)
			diff = 1;

		DiffName.text = "Сложность: " + diff;
	}

	/// <summary>
	/// Six steps of 0.4 seconds hold the overlay for about 2.4 seconds while the label cycles
	/// through one, two and three dots twice.
	/// </summary>
	IEnumerator loadingHolder()
	{
		LoadingObj.SetActive (true);

		for (int i = 0; i < 6; i++) {
			
			if (i % 3 == 0) {
				LoadingLabel.text = "Загрузка.";
			} else if (i % 3 == 1) {
				LoadingLabel.text = "Загрузка..";
			} else if (i % 3 == 2) {
				LoadingLabel.text = "Загрузка...";
			}
			yield return new WaitForSeconds (0.4f);
		}
		LoadingObj.SetActive (false);
	}

	/// <summary>
	/// Caches the first MapUI found in the scene; a destroyed cache tests false and triggers a new
	/// search, and the getter returns null while none exists.
	/// </summary>
	public static MapUI Instance
	{
		get
		{
			if (_instance)
				return _instance;

			_instance = FindObjectOfType<MapUI>();

			if (_instance == null)
				return null;

			return _instance;
		}
	}

	/// <summary>
	/// Opens the window before SetInfo builds its mission items.
	/// </summary>
	public void OpenCityWindow(string CityName, MissionSettings[] cityMissions)
	{
		CityWindow.OpenMissionsWindow ();
		CityWindow.SetInfo (CityName, cityMissions);
	}

	/// <summary>
	/// Destroys the previous preview hero and instantiates the new one under PlayerPivot;
	/// PlayerObject must be assigned before ShowPlayerInfo, which reads its stats.
	/// </summary>
	public void ShowShopWindow(GameObject hero)
	{
		Debug.Log ("MapUI@ metod: ShowShopWindow(GameObject hero)");

		Destroy (Shop.PlayerObject);

		ShopWindow.GetComponent<WindowsAnimation> ().OpenWindow();
		heroObj = Instantiate (hero, Shop.GetComponent<ShopWindow> ().PlayerPivot.transform);

		Shop.PlayerObject = heroObj;
		Shop.ShowPlayerInfo();
	}




	//MAIN METODS
	public void OnClickOpenSettings()
	{
		Debug.Log ("MapUI@ metod: OnClickOpenSettings()");
		SettingsWindow.Open ();
	}

	public void OpenMonewWindow()
	{
		Debug.Log ("MapUI@ metod: OpenMonewWindow()");
		CloseAllWindows ();

		BuyWindow.OpenBuyMoneyWindow ();
	}

	public void CloseAllWindows()
	{
		Debug.Log ("MapUI@ metod: CloseAllWindows()");
		BuyWindow.CloseBuyMoneyWindow ();
		EquipWindow.OnClickCloseWindow ();
		Shop.CloseBoostsShop ();
		Shop.CloseWeaponShop ();
		CityWindow.CloseMissionsWindow ();
	}

	public void OpenLivesWindow()
	{
		Debug.Log ("MapUI@ metod: OpenLivesWindow()");

		Shop.OpenLivesShop ();
	}

	/// <summary>
	/// Creates the constructor window from its prefab under Windows on first use; until the
	/// constructor is bought, the purchase window opens instead.
	/// </summary>
	public void OpenConstructorWindow()
	{
		if (Constructor == null) {
			Constructor = Instantiate (Constructor_prefab, Windows.transform).GetComponent<ConstructorWindow>();
		}
		Debug.Log ("MapUI@ metod: OpenConstructorWindow()");
		if (PlayerDataHandler.IfConstructorOpened == false) {
			ConstructorBuy.Open ();
		} else {
			Constructor.Open();
		}
	}

	public void OpenPromocodeWindow()
	{
		Debug.Log ("MapUI@ metod: OpenPromocodeWindow()");

		PromocodeWindow.Open();
	}




	public void OnClickAds()
	{
		ShowADSItem();
	}

	/// <summary>
	/// Shows the rewarded video only when ads are supported, initialized and the placement is
	/// ready; any failing check logs an error and grants nothing.
	/// </summary>
	public void ShowADSItem()
	{
		if (Advertisement.isSupported)
		{
			if (Advertisement.isInitialized)
			{
				if(Advertisement.IsReady("rewardedVideo"))
				{
					var options = new ShowOptions { resultCallback = HandleShowResult };
					Advertisement.Show("rewardedVideo", options);
				}
				else
				{
					Debug.LogError("UnityADS is not Ready!");
				}
			}
			else
			{
				Debug.LogError("UnityADS not inicialised!");
			}
		}
		else
		{
			Debug.LogError("ADS is not supported!!!");
		}
	}

	/// <summary>
	/// Only Finished grants the rewards; skipped and failed views grant none.
	/// </summary>
	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			Debug.Log("Ads Reward");
			PlayerDataHandler.AddPlayerSomeHard(HardADSReward);
			PlayerDataHandler.AddPlayerSomeGold(GoldADSReward);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}

	public void ShowNoMoneyWarning(bool gold, int needed)
	{
		
	}

	public void UpdateGoldAndHardValues()
	{
		GoldLabel.text = PlayerDataHandler.GetPlayerCurrentGold.ToString ();
		HardLabel.text = PlayerDataHandler.GetPlayerCurrentHard.ToString ();
	}

	public void UpdateLivesValues()
	{
		LivesLabel.text = PlayerDataHandler.GetCurrentHealthAmount ().ToString ();
	}

	/// <summary>
	/// Runs only while the PlayerDataSet flag is 0: DeleteAll wipes every saved key, then the flag
	/// is set so later launches skip this block and keep their progress.
	/// </summary>
	private void SetPlayerStarterData()
	{
		if (PlayerPrefs.GetInt ("PlayerDataSet", 0) == 0) {

				PlayerPrefs.DeleteAll ();
				PlayerPrefs.SetInt ("PlayerDataSet", 1);
				PlayerPrefs.SetInt ("FreeConstructor", 2);

				// Starting loadout: buys gun 13 and makes it active, sets three active boosts with
				// their counts, and adds 5000 gold and 5 hard.
				PlayerDataHandler.BuyGun (13);
				PlayerDataHandler.SetPlayerActiveGun (0, 13);

				PlayerDataHandler.SetPlayerActiveBoost (0, 1);
				PlayerDataHandler.SetPlayerActiveBoost (1, 3);
				PlayerDataHandler.SetPlayerActiveBoost (2, 5);
				PlayerDataHandler.PlayerActiveBoostsAmount = 3;

				PlayerDataHandler.IncrementPlayerBoostCount (0, 1);
				PlayerDataHandler.IncrementPlayerBoostCount (0, 1);
				PlayerDataHandler.IncrementPlayerBoostCount (1, 1);
				PlayerDataHandler.IncrementPlayerBoostCount (2, 1);
				PlayerDataHandler.IncrementPlayerBoostCount (3, 1);
				PlayerDataHandler.AddPlayerSomeGold (5000);
				PlayerDataHandler.AddPlayerSomeHard (5);
		}
	}

	public void showLeaderBoard()
	{
		PlayGamesScript.ShowLeaderboardsUI ();
	}
}
