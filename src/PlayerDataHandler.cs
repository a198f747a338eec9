using System;
using UnityEngine;

/// <summary>
/// The player's saved data over PlayerPrefs: currencies, lives, guns, boost slots and counts,
/// the last difficulty reached and access to the mission builder.
/// </summary>
public static class PlayerDataHandler
{
    #region Currency
    public static int GetPlayerCurrentGold
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerGold", 0);
        }
    }

    public static int GetPlayerCurrentHard
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerHard", 0);
        }
    }

    public static void AddPlayerSomeGold(int amount)
    {
        PlayerPrefs.SetInt("PlayerGold", GetPlayerCurrentGold + amount);
    }

    public static void AddPlayerSomeHard(int amount)
    {
        PlayerPrefs.SetInt("PlayerHard", GetPlayerCurrentHard + amount);
    }

    /// <summary>
    /// Returns false and spends nothing when the balance is short.
    /// </summary>
    public static bool SpendSomeGold(int amount)
    {
        if (GetPlayerCurrentGold < amount)
            return false;
        PlayerPrefs.SetInt("PlayerGold", GetPlayerCurrentGold - amount);
        return true;
    }

    /// <summary>
    /// Returns false and spends nothing when the balance is short.
    /// </summary>
    public static bool SpendSomeHard(int amount)
    {
        if (GetPlayerCurrentHard < amount)
            return false;
        PlayerPrefs.SetInt("PlayerHard", GetPlayerCurrentHard - amount);
        return true;
    }
    #endregion Currency

    #region Lives
    /// <summary>
    /// 5 lives when nothing is stored, as on a first launch.
    /// </summary>
    public static int GetCurrentHealthAmount()
    {
        return PlayerPrefs.GetInt("PlayerLives", 5);
    }

    /// <summary>
    /// Lives do not go below 0.
    /// </summary>
    public static void DeleteOneHealth()
    {
        int lives = GetCurrentHealthAmount();
        if (lives > 0)
            PlayerPrefs.SetInt("PlayerLives", lives - 1);
    }

    public static void IncreaseCurrentLives(int amount)
    {
        PlayerPrefs.SetInt("PlayerLives", GetCurrentHealthAmount() + amount);
    }
    #endregion Lives

    #region Guns
    public static void BuyGun(int gunID)
    {
        PlayerPrefs.SetInt("Gun_" + gunID, 1);
    }

    public static bool IsPlayerHaveThisGun(int gunID)
    {
        return PlayerPrefs.GetInt("Gun_" + gunID, 0) == 1;
    }

    /// <summary>
    /// Gun id in the slot; 0 is an empty slot.
    /// </summary>
    public static int GetPlayerActiveGun(int slot)
    {
        return PlayerPrefs.GetInt("ActiveGun_" + slot, 0);
    }

    public static void SetPlayerActiveGun(int slot, int gunID)
    {
        PlayerPrefs.SetInt("ActiveGun_" + slot, gunID);
    }
    #endregion Guns

    #region Boosts
    public static int PlayerActiveBoostsAmount
    {
        get
        {
            return PlayerPrefs.GetInt("ActiveBoostsAmount", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ActiveBoostsAmount", value);
        }
    }

    /// <summary>
    /// Boost id (a BoostType value) in the slot.
    /// </summary>
    public static int GetPlayerActiveBoost(int slot)
    {
        return PlayerPrefs.GetInt("ActiveBoost_" + slot, 0);
    }

    public static void SetPlayerActiveBoost(int slot, int boostID)
    {
        PlayerPrefs.SetInt("ActiveBoost_" + slot, boostID);
    }

    public static int GetPlayerBoostCount(int boostID)
    {
        return PlayerPrefs.GetInt("BoostCount_" + boostID, 0);
    }

    public static void IncrementPlayerBoostCount(int boostID, int amount)
    {
        PlayerPrefs.SetInt("BoostCount_" + boostID, GetPlayerBoostCount(boostID) + amount);
    }

    /// <summary>
    /// The count does not go below 0.
    /// </summary>
    public static void DecrementPlayerBoostCount(int boostID)
    {
        int count = GetPlayerBoostCount(boostID);
        if (count > 0)
            PlayerPrefs.SetInt("BoostCount_" + boostID, count - 1);
    }
    #endregion Boosts

    #region Difficulty
    public static int LastDifficulty
    {
        get { return PlayerPrefs.GetInt("LastDifficulty", 0); }
        set { PlayerPrefs.SetInt("LastDifficulty", value); }
    }

    public static int LastPlayerHPModifier
    {
        get { return PlayerPrefs.GetInt("LastPlayerHPModifier", 0); }
        set { PlayerPrefs.SetInt("LastPlayerHPModifier", value); }
    }

    public static int LastPlayerDamageModifier
    {
        get { return PlayerPrefs.GetInt("LastPlayerDamageModifier", 0); }
        set { PlayerPrefs.SetInt("LastPlayerDamageModifier", value); }
    }

    public static int LastZombieHPModifier
    {
        get { return PlayerPrefs.GetInt("LastZombieHPModifier", 0); }
        set { PlayerPrefs.SetInt("LastZombieHPModifier", value); }
    }

    public static int LastZombieDamageModifier
    {
        get { return PlayerPrefs.GetInt("LastZombieDamageModifier", 0); }
        set { PlayerPrefs.SetInt("LastZombieDamageModifier", value); }
    }

    public static float LastZombieSpeedModifier
    {
        get { return PlayerPrefs.GetFloat("LastZombieSpeedModifier", 0f); }
        set { PlayerPrefs.SetFloat("LastZombieSpeedModifier", value); }
    }
    #endregion Difficulty

    #region Constructor
    /// <summary>
    /// True while free builder runs remain ("FreeConstructor" above 0) or a bought period runs.
    /// </summary>
    public static bool IfConstructorOpened
    {
        get
        {
            if (PlayerPrefs.GetInt("FreeConstructor", 0) > 0)
                return true;
            return DateTime.UtcNow < GetConstructorPurchaseEnd();
        }
    }

    /// <summary>
    /// Extends the bought period by days, from now or from its end, whichever is later.
    /// </summary>
    public static void AddConstructorPurchase(int days)
    {
        DateTime start = GetConstructorPurchaseEnd();
        if (start < DateTime.UtcNow)
            start = DateTime.UtcNow;
        DateTime end = start.AddDays(days);
        PlayerPrefs.SetString("ConstructorPurchaseEnd", end.Ticks.ToString());
    }

    /// <summary>
    /// End of the bought period (UTC); DateTime.MinValue when none was bought.
    /// </summary>
    private static DateTime GetConstructorPurchaseEnd()
    {
        long ticks;
        string stored = PlayerPrefs.GetString("ConstructorPurchaseEnd", string.Empty);
        if (!long.TryParse(stored, out ticks))
            return DateTime.MinValue;
        return new DateTime(ticks, DateTimeKind.Utc);
    }
    #endregion Constructor
}
