/*
 * Shop button that plays a rewarded video and, when the video finishes, adds this item's own
 * GoldReward and HardReward.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShopFreeItem : MonoBehaviour {

	public int GoldReward;
	public int HardReward;

	void Start ()
	{
	}
	public void ShowADSItem()
	{
		if (Advertisement.isSupported)
		{
			// Unlike MapUI.ShowADSItem, an uninitialized or unready ad is skipped without logging.
			if(Advertisement.isInitialized && Advertisement.IsReady("rewardedVideo"))
			{
					var options = new ShowOptions { resultCallback = HandleShowResult };
					Advertisement.Show("rewardedVideo", options);
			}
		}
		else
		{
			Debug.LogError("ADS is not supported!!!");
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Only a finished view pays out.
		case ShowResult.Finished:
			Debug.Log("The ad was successfully shown.");
			Debug.Log("Ads Reward");
			PlayerDataHandler.AddPlayerSomeHard(HardReward);
			PlayerDataHandler.AddPlayerSomeGold(GoldReward);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
