using UnityEngine;

/// <summary>
/// Mission asset loaded from "Missions/<n>"; its name is the mission's number.
/// </summary>
[CreateAssetMenu(fileName = "MissionSettings", menuName = "Missions/MissionSettings")]
public class MissionSettings : ScriptableObject
{
    public bool MissionOpened;
    /// <summary>
    /// Price in hard currency to unlock the mission from the city window.
    /// </summary>
    public int OpenCost;
    public Sprite PreviewSprite;
    public Sprite PreviewSpriteLong;
    public int[] PreviousMissionsRequiredToStart;

    public GameObject Player;
    public GameObject MissionLocation;
    /// <summary>
    /// Gun ids used instead of the player's slots by mission "0" and the builder's mission.
    /// </summary>
    public int[] Weapons;
    public bool IsContructor;
    public BoostType[] BoostsInConstructor;

    [Header("Enemies")]
    public GameObject[] Zombies;
    public GameObject[] Tanks;
    public GameObject[] Minis;
    /// <summary>
    /// Seconds before each mini, one entry per element of Minis.
    /// </summary>
    public int[] MinisInterval;
    public float ZombieSpawnBottomInterval;
    public float ZombieSpawnTopInterval;
    public float TanksSpawnStart;
    public float TankSpawnBottomInterval;
    public float TankSpawnTopInterval;

    /// <summary>
    /// An integer for every mission but the builder's.
    /// </summary>
    [Header("Difficulty")]
    public string DifficultyName;
    public int ZombieHPModificator;
    public int ZombieDamageModificator;
    public int PlayerHPModificator;
    public int PlayerDamageModificator;
    public float ZombieSpeedModificator;

    [Header("Quest")]
    public MissionQuest MissionQuest;
    public int TimeToSurvive;
    public float DistanceToTravel;
    public GameObject[] Containers;
    public int EnemiesKillsToSpawnContainer;
    public int ItemsToCollect;
    public GameObject BossPrefab;
    public int TimeBeforeSpawn;
    public float xSpawnDeltaPosiion;
    public float ySpawnDeltaPosition;
    public int ZombiesToKill;

    [Header("Final boss")]
    public bool SpawnBossAfterQuest;
    public GameObject BossObject;
    public float BossSpawnPositionDeltaX;
}
