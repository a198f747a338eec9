/*
 * Fills the end-of-battle panel from one battle's outcome, adds that battle's coins and kills to
 * running totals kept in PlayerPrefs, and submits the new totals to two leaderboards. The continue
 * button then loads the first scene and shows an ad.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndBattleWindow : MonoBehaviour
{
    public UILabel Result;
    public UILabel CoinsResult;
    public UILabel ZombiesResult;
    public UILabel HardResult;

    public PlayGamesScript GPGS;

    public void SetInfo(bool success, int coinsCollected = 0, int zombiesKilled = 0)
    {
        gameObject.SetActive(true);

        if (success)
        {
            Result.text = "победа!";
            HardResult.text = "1";
        }
        else
        { 
            Result.text = "поражение";
            HardResult.text = "0";
        }

        CoinsResult.text = coinsCollected.ToString();
        ZombiesResult.text = zombiesKilled.ToString();

        // Totals build up across battles: with 100 stored and 25 collected, 125 is saved and the
        // same 125 is submitted, so each leaderboard gets the lifetime total rather than this
        // battle's count.
        int coinsEarned = PlayerPrefs.GetInt("CoinsEarned");
        PlayerPrefs.SetInt("CoinsEarned", (coinsCollected + coinsEarned));
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_COINS_ID", (coinsCollected + coinsEarned));

        int zombiesKilledTotal = PlayerPrefs.GetInt("KilledZombie");
        PlayerPrefs.SetInt("KilledZombie", (zombiesKilled + zombiesKilledTotal));
        PlayGamesScript.AddScoreToLeaderboard("LEADERBOARD_ZOMBIES_ID", (zombiesKilled + zombiesKilledTotal));
    }


    public void OnClickContinue()
    {
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(0);
        MainUI.Instance.ShowAds();
    }
}
