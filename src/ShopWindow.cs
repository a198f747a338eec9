/*
 * Controls the shop sub-windows for weapons, boosts and lives, and the hero preview used while
 * browsing weapons. ShowWeaponInfo stores the chosen weapon's number, price and currency for
 * OnClickBuyWeapon and OnClickEquipWeapon, and puts the weapon on the preview hero. ShowPlayerInfo
 * fills the stat bars from the PlayerCharacter on PlayerObject, so PlayerObject must be set first,
 * as MapUI.ShowShopWindow does. BackToCityWindow is set when the shop is opened from a city, and
 * it makes Exit reopen the city window once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWindow : MonoBehaviour {

	public GameObject WeaponsShop;
	public GameObject BoostsShop;
	public GameObject LivesShop;

	public bool BackToCityWindow;


	[Header("Weapons")]
	public GameObject PlayerObject;
	public GameObject PlayerPivot;
	public GameObject ButtonBuyWeapon;
	public GameObject ButtonEquipWapon;
	public GameObject WeaponShopPanelPositionGO;
	public Text HeroNameLabel;
	public GameObject HeroRangLabel;
	public GameObject HeroSpeedLabel;
	public GameObject HeroHealthLabel;
	public Text WeaponPriceLabel;

	private int currentWeapon;
	private PlayerCurrency currentWeaponCurrency;
	private int currentWeaponPrice;
	private int currentWeaponNumber;


	[Header("Boosts")]
	public UIPanel BoostsUIPanel;	
	public UIGrid BoostsGrid;
	public UI2DSprite[] BoostSprites;
	public GameObject ButtonBuyBoost;
	public GameObject BoostsShopPanelPositionGO;

	private int currentBoost;
	private Color closed = new Color (35 / 255f, 134 / 255f, 146 / 255f);
	private Color opened = new Color (0, 227 / 255f, 1f);





	/// <summary>
	/// Clears the flag after reopening, so a later exit that did not start from a city leaves the
	/// city window closed.
	/// </summary>
	public void Exit()
	{
		CloseShop ();
		if (BackToCityWindow) {
			MapUI.Instance.CityWindow.GetComponent<WindowsAnimation> ().OpenWindow ();
			BackToCityWindow = false;
		}

	}

	/// <summary>
	/// Closes only the weapon sub-window.
	/// </summary>
	public void CloseShop()
	{
		CloseWeaponShop ();
	}

	public void CloseWeaponShop()
	{
		WeaponsShop.GetComponent<WindowsAnimation> ().CloseWindow ();
	}

	public void CloseBoostsShop()
	{
		BoostsShop.GetComponent<WindowsAnimation> ().CloseWindow ();
	}

	public void CloseLivesShop()
	{
		LivesShop.GetComponent<WindowsAnimation> ().CloseWindow ();
	}

	public void SetOpenFromCityWindow(bool fromCityWindow)
	{
		BackToCityWindow = fromCityWindow;
	}

	public void OpenWeaponShop()
	{
		WeaponsShop.GetComponent<WindowsAnimation> ().OpenWindow ();
	}

	public void OpenBoostShop()
	{
		BoostsShop.GetComponent<WindowsAnimation> ().OpenWindow ();
	}

	public void OpenLivesShop()
	{
		LivesShop.GetComponent<WindowsAnimation> ().OpenWindow ();
	}
		

	/// <summary>
	/// Parses the weapon asset name as the gun number, and int.Parse throws on a non-numeric name;
	/// owned guns show the equip button, others the buy button.
	/// </summary>
	public void ShowWeaponInfo(RangeWeapon wpn, int weaponPrice, PlayerCurrency weaponCurency)
	{
		currentWeaponPrice = weaponPrice;
		currentWeaponCurrency = weaponCurency;
		currentWeaponNumber = int.Parse (wpn.name);


		if (PlayerDataHandler.IsPlayerHaveThisGun (int.Parse (wpn.name))) {
			ButtonBuyWeapon.SetActive (false);
			ButtonEquipWapon.SetActive (true);
		} else {
			ButtonBuyWeapon.SetActive (true);
			ButtonEquipWapon.SetActive (false);
		}

		WeaponPriceLabel.text = "Цена: " + weaponPrice.ToString() + " $";

		OnClickWeapon (wpn);
	}

	public void ShowPlayerInfo()
	{
		float hero_rang = PlayerObject.GetComponent<PlayerCharacter> ().GetRang ();
		float hero_maxrang = PlayerObject.GetComponent<PlayerCharacter> ().GetMaxRang ();
		float hero_speed = PlayerObject.GetComponent<PlayerCharacter> ().GetSpeed ();
		float hero_maxspeed = PlayerObject.GetComponent<PlayerCharacter> ().GetMaxSpeed ();
		float hero_health = PlayerObject.GetComponent<PlayerCharacter> ().GetHealth ();
		float hero_maxhealth = PlayerObject.GetComponent<PlayerCharacter> ().GetMaxHealth ();

		HeroNameLabel.text = PlayerObject.GetComponent<PlayerCharacter> ().FunName;
		// The integer part of the rank is the shown level and the fractional part fills the bar,
		// e.g. 3.4 shows level 3 with the bar at 0.4.
		HeroRangLabel.GetComponent<ProgressBar> ().SetText("Уровень:   " + Mathf.Floor(hero_rang));
		HeroRangLabel.GetComponent<ProgressBar> ().setProgress(Mathf.Abs(hero_rang - Mathf.Floor(hero_rang)) / 1);

		// Speed and health bars fill by current over maximum, e.g. 5 of 10 gives 0.5; "N" prints
		// the value in the current culture's number format.
		HeroSpeedLabel.GetComponent<ProgressBar> ().SetText("Скорость:   " + hero_speed.ToString("N"));
		HeroSpeedLabel.GetComponent<ProgressBar> ().setProgress( Mathf.Abs(hero_speed/hero_maxspeed));
	
		HeroHealthLabel.GetComponent<ProgressBar> ().SetText("Здоровь:  " + hero_health.ToString("N"));
		HeroHealthLabel.GetComponent<ProgressBar> ().setProgress( Mathf.Abs(hero_health /hero_maxhealth));
	
	}

	public void OnClickWeapon(RangeWeapon wpn)
	{
		PlayerObject.GetComponent<PlayerCharacter> ().ChangeRangeWeapon(wpn);
	}

	/// <summary>
	/// true selects the weapon case of EquipWindow.Show, while OnClickEquipBoost passes false with
	/// the boost index.
	/// </summary>
	public void OnClickEquipWeapon()
	{
		MapUI.Instance.EquipWindow.Show (true, currentWeaponNumber);
		CloseWeaponShop ();
	}

	/// <summary>
	/// Spends gold or hard currency according to the stored currency; only a successful spend
	/// records the gun and swaps the buttons.
	/// </summary>
	public void OnClickBuyWeapon()
	{
		if (currentWeaponCurrency == PlayerCurrency.Gold) {
			if (PlayerDataHandler.SpendSomeGold (currentWeaponPrice)) {
				PlayerDataHandler.BuyGun (currentWeaponNumber);
				ButtonBuyWeapon.SetActive (false);
				ButtonEquipWapon.SetActive (true);
			}
		} else {
			if (PlayerDataHandler.SpendSomeHard (currentWeaponPrice)) {
					PlayerDataHandler.BuyGun (currentWeaponNumber);
					ButtonBuyWeapon.SetActive (false);
					ButtonEquipWapon.SetActive (true);
				}
		}
	}







	/// <summary>
	/// Stores the boost index that OnClickEquipBoost later hands to EquipWindow.
	/// </summary>
	public void ShowBoostInfo(int boostNumber)
	{
		currentBoost = boostNumber;
	}



	public void OnClickEquipBoost()
	{
		MapUI.Instance.EquipWindow.Show (false, currentBoost);
		CloseBoostsShop ();
	}

}
