/*
 * Lives shop button: its label shows the hard cost, and a click trades hard currency for lives.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyLiveshopItem : MonoBehaviour {

    public int HardCost;
    public int LivesAmount;

    public Text Label;

    void Start()
    {
        Label.text = HardCost + "$";
    }

    public void OnClickBuyCurrency() {

        // SpendSomeHard reports success; lives and the map labels change only when it does.
        if(PlayerDataHandler.SpendSomeHard(HardCost))
        {
            PlayerDataHandler.IncreaseCurrentLives(LivesAmount);
            MapUI.Instance.UpdateLivesValues();
            MapUI.Instance.UpdateGoldAndHardValues();
        }
    }
}
