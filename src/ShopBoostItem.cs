/*
 * Shop entry for one boost. On start it shows the stored count and the price with a currency
 * suffix. Buying adds one boost only when the spend succeeds, then refreshes this label and the
 * map's balances. Equipping opens the map's equip window for this boost and closes the boost shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopBoostItem : MonoBehaviour
{

    public int BoostNumber;
    public Text BoostCountLabel;
    public int Cost;
    public PlayerCurrency Currency;
    public Text textOnButtonBuy;

    // Use this for initialization
    void Start()
    {
        int count = PlayerDataHandler.GetPlayerBoostCount(BoostNumber);
        BoostCountLabel.text = count.ToString();
        // Only Hard gets the dollar suffix; every other currency gets the second suffix.
        if (Currency == PlayerCurrency.Hard)
        {
            textOnButtonBuy.text = Cost.ToString() + " $";
        }
        else
        {
            textOnButtonBuy.text = Cost.ToString() + " р";
        }
    }

    public void OnClickBuy()
    {
        // Only Gold spends gold; every other currency value spends hard currency.
        if (Currency == PlayerCurrency.Gold)
        {
            if (PlayerDataHandler.SpendSomeGold(Cost))
            {
                PlayerDataHandler.IncrementPlayerBoostCount(BoostNumber, 1);
            }
        }
        else
        {
            if (PlayerDataHandler.SpendSomeHard(Cost))
            {
                PlayerDataHandler.IncrementPlayerBoostCount(BoostNumber, 1);
            }
        }

        // Reread even when the spend fails, so the label shows the stored count.
        int count = PlayerDataHandler.GetPlayerBoostCount(BoostNumber);
        BoostCountLabel.text = count.ToString();
        MapUI.Instance.UpdateGoldAndHardValues();
    }

    public void OnClickEquip()
    {
        Debug.Log("ShopBoostItem@ metod: OnClickEquip()");
        MapUI.Instance.EquipWindow.Show(false, BoostNumber);
        MapUI.Instance.Shop.CloseBoostsShop();
    }
}
