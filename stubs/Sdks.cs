// Stand-ins for the analytics SDK (EasyMoneySDK: logs the event), the AdMob banner wrapper
// (AdMobScript: logs) and the Play Games leaderboards wrapper (PlayGamesScript: keeps the best score
// per board in memory and prints them).
using System.Collections.Generic;
using UnityEngine;

public static class EasyMoneySDK
{
    public static void SendEvent(string eventName) { Debug.Log("[аналитика] " + eventName); }
}

public static class AdMobScript
{
    public static void HideAdmobBanner() { Debug.Log("[баннер] скрыт"); }
}

public class PlayGamesScript : MonoBehaviour
{
    internal static readonly Dictionary<string, long> boards = new Dictionary<string, long>();

    public static long BestScore(string leaderboardId)
    {
        return boards.TryGetValue(leaderboardId, out long score) ? score : 0;
    }

    public static void AddScoreToLeaderboard(string leaderboardId, long score)
    {
        if (!boards.ContainsKey(leaderboardId) || boards[leaderboardId] < score)
            boards[leaderboardId] = score;
    }

    public static void ShowLeaderboardsUI()
    {
        foreach (var board in boards)
            Debug.Log("[рекорды] " + board.Key + ": " + board.Value);
    }
}
