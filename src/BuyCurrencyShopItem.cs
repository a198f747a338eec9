/*
 * Shop buttons: one buys hard currency through IAPManager, or credits it directly when none
 * exists; the other converts hard currency into gold.
 */
using UnityEngine;

public class BuyCurrencyShopItem : MonoBehaviour
{
    public int CurrencyAmount;
    public int ID;
    public int price;

    public void OnClickBuyCurrency() {
        Debug.LogError("buy " + ID);
        if (IAPManager.Instance != null) 
            IAPManager.Instance.BuyConsumable(ID);
        else
            PlayerDataHandler.AddPlayerSomeHard(CurrencyAmount);
    }

    public void OnClickBuyCurrencyGold() {
        Debug.LogError("buy " + ID);
        // Gold is credited before the price is taken, so only this balance check guards the trade.
        if (PlayerDataHandler.GetPlayerCurrentHard >=  price) {
            PlayerDataHandler.AddPlayerSomeGold(CurrencyAmount);
            PlayerDataHandler.SpendSomeHard(price);
        }
    }
}
