/*
 * Shop entry that, when clicked, passes its weapon, price and currency to the map's ShopWindow for
 * display and purchase.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopWeaponItem : MonoBehaviour {

	public Image BGSprite;


	public RangeWeapon CurrentWeapon;

	public int Price;

	public PlayerCurrency Currency;

	public void OnClickItem()
	{
		Debug.Log ("ShopWeaponItem@ metod: OnClickItem()");
		MapUI.Instance.Shop.ShowWeaponInfo (CurrentWeapon, Price, Currency);
	}
}
