/*
 * Sells days of constructor access for hard currency: each Buy button calls Add with days and
 * price, which on success records the purchase and reopens the constructor.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConstructorBuyWindow : MonoBehaviour
{

    public Text constuctorDay;
    public Text constuctorWeek;
    public Text constuctorMonth;


    public void Open() {
        gameObject.GetComponent<WindowsAnimation>().OpenWindow();
    }

    public void Close() {
        gameObject.GetComponent<WindowsAnimation>().CloseWindow();
    }

    public void BuyDay() {

        Add(1, 10);
    }

    public void BuyWeek() {
        Add(7, 60);
    }

    public void BuyMonth() {
        Add(30, 250);
    }

    void Add(int days, int hardcost) {
        // Does nothing unless PlayerPrefs PlayerPayed is nonzero.
        if (PlayerPrefs.GetInt("PlayerPayed", 0) == 0) return;
        // Example: BuyWeek spends 60 hard for 7 days; on failure only an error is logged.
        if (PlayerDataHandler.SpendSomeHard(hardcost)) {
            PlayerDataHandler.AddConstructorPurchase(days);
            Close();
            MapUI.Instance.OpenConstructorWindow();
        }
        else
        {
            Debug.LogError("Не зватает денег");
        }
    }

}
