/*
 * Runs one battle. Start hooks up the enemy-death and coin handlers, then SetMission loads a
 * MissionSettings asset picked by the saved "LevelToLoad" number and builds everything else from
 * it: modifiers, player, spawn lists and intervals, level, quest, boosts and weapons. Start then
 * launches three spawner coroutines and the quest. Each frame Update ticks the quest machine and
 * turns CnControls input into player attacks and movement. The coin and kill counters, fed through
 * the CoinCollected and OnEnemyDeath actions, are read once in EndMission. EndMission pays out
 * gold, saves progress and shows the results when the quest completes or the player dies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using CnControls;

public class BattleController : MonoBehaviour
{
    #region Singleton
    private static BattleController _instance;
    /// <summary>
    /// Returns the cached controller if there is one. Otherwise it searches the scene, and as a
    /// last resort it adds a new BattleController to a fresh empty GameObject, so the result is
    /// never null. Unity's bool check on _instance treats a destroyed component as missing, so a
    /// destroyed controller is looked up again on the next access.
    /// </summary>
    public static BattleController Instance
    {
        get
        {
            if (_instance)
                return _instance;
            _instance = FindObjectOfType<BattleController>();
            if (!_instance)
            {
                GameObject container = new GameObject();               
                _instance = container.AddComponent<BattleController>();          
            }
            return _instance;
        }
    }
    #endregion Singleton

    #region Player
    private PlayerCharacter _player;
    /// <summary>
    /// If the cache is empty the getter searches the scene. When no PlayerCharacter exists it logs
    /// an error and returns null, and it repeats that search and log on every later access until
    /// one appears. SetPlayer fills the cache through the setter with the instantiated mission
    /// player.
    /// </summary>
    public PlayerCharacter Player
    {
        get
        {
            if (_player)
            {
                return _player;
            }
            _player = FindObjectOfType<PlayerCharacter>();
            if (!_player)
            {
                Debug.LogError("No player was found in scene");
            }
            return _player;          
        }
        set
        {
            _player = value;
        }
    }
    public void PlayerMove(Vector2 movementVector)
    {
        Player.TryMoving(movementVector);
    }
    #region BOOSTS
    [Header("BoostEffects")]
    public GameObject BoostEffectHeal;
    public GameObject BoostEffectSpeed;
    public GameObject BoostEffectDamage;
    public GameObject BoostEffectDefence;
    /// <summary>
    /// These two arrays run in parallel and are indexed by boost slot: slot i holds a boost type
    /// and its remaining charges. SetBoosts builds both with the same length.
    /// </summary>
    private BoostType[] PlayerActiveBoosts;
    private int[] BoostsCount;
    /// <summary>
    /// Does nothing when the slot index is past the end or the slot has no charges left. Otherwise
    /// it applies the boost, spawns a visual parented to the player and destroys it after a delay.
    /// It then uses up one charge and refreshes the boost UI.
    /// </summary>
    public void ActivatePlayerBoostRequest(int boostNumber)
    {
        if(boostNumber >= PlayerActiveBoosts.Length)
        {
            return;
        }
        BoostType boost = PlayerActiveBoosts[boostNumber];
        if (BoostsCount[boostNumber] <= 0)
        {
            return;
        }
        switch (boost)
        {
            case BoostType.Heal25:
                Player.RecoverHPPrecentage(25);
                var healEffect1 = Instantiate(BoostEffectHeal, Player.gameObject.transform.position,
                    Quaternion.Euler(Vector3.zero), Player.gameObject.transform);
                healEffect1.transform.localScale = new Vector3(2, 2, 2);
                StartCoroutine(effectDestroyer(healEffect1, 1.5f));
                break;
            case BoostType.Heal50:
                Player.RecoverHPPrecentage(50);
                var healEffect2 = Instantiate(BoostEffectHeal, Player.gameObject.transform.position,
                    Quaternion.Euler(Vector3.zero), Player.gameObject.transform);
                healEffect2.transform.localScale = new Vector3(2, 2, 2);
                StartCoroutine(effectDestroyer(healEffect2, 1.5f));
                break;
            case BoostType.Heal100:
                Player.RecoverHPPrecentage(100);
                var healEffect3 = Instantiate(BoostEffectHeal, Player.gameObject.transform.position,
                    Quaternion.Euler(Vector3.zero), Player.gameObject.transform);
                healEffect3.transform.localScale = new Vector3(2, 2, 2);
                StartCoroutine(effectDestroyer(healEffect3, 1.5f));
                break;
            case BoostType.Speed:
                // The speed visual is destroyed after 15 seconds, the same figure passed here as
                // the second argument.
                Player.IncreaseSpeed(1.5f, 15f);
                var speedEffect = Instantiate(BoostEffectSpeed, Player.gameObject.transform.position, 
                    Quaternion.Euler(Vector3.zero), Player.gameObject.transform);
                speedEffect.transform.localScale = new Vector3(2, 2, 2);
                StartCoroutine(effectDestroyer(speedEffect, 15f));
                break;
            case BoostType.Damage:
                Player.IncreaseDamage(2, 15f);               
                var damageEffect = Instantiate(BoostEffectDamage, Player.gameObject.transform.position,
                    Quaternion.Euler(Vector3.zero), Player.gameObject.transform);
                damageEffect.transform.localScale = new Vector3(2, 2, 2);
                StartCoroutine(effectDestroyer(damageEffect, 1.5f));
                break;
            case BoostType.Defence:
                Player.IncreaseDefence(2, 15f);
                var defenceEffect = Instantiate(BoostEffectDefence, Player.gameObject.transform.position,
                    Quaternion.Euler(Vector3.zero), Player.gameObject.transform);
                defenceEffect.transform.localScale = new Vector3(2.5f, 2.5f, 2f);
                // Because the effect is parented to the player, this offset lifts it 3.5 units
                // above the player's pivot in local space, and it moves with the player.
                defenceEffect.transform.localPosition += new Vector3(0, 3.5f, 0);
                StartCoroutine(effectDestroyer(defenceEffect, 15f));
                break;
            // The ammo boosts spawn no visual.
            case BoostType.Ammo50:
                Player.AddAmmoAmount(50);
                break;
            case BoostType.Ammo100:
                Player.AddAmmoAmount(100);
                break;
            default:
                break;

        }
        // The charge is used up after the switch, so a boost type that falls to the default case
        // still costs a charge. For example, a count of 3 becomes 2, and SetUIBoostsInfo then
        // shows 2.
        BoostsCount[boostNumber]--;
        if (!currentMission.IsContructor)
        {
            // Constructor missions keep charges only in BoostsCount. Other missions also lower the
            // saved count, using the boost id stored for this slot, which is the same id SetBoosts
            // used to read the count.
            PlayerDataHandler.DecrementPlayerBoostCount(PlayerDataHandler.GetPlayerActiveBoost(boostNumber));
        }       
        SetUIBoostsInfo();
    }
    public IEnumerator effectDestroyer(GameObject effectGO, float effectLength)
    {
        yield return new WaitForSeconds(effectLength);
        Destroy(effectGO);
    }

    #endregion BOOSTS

    #endregion Player

    #region Enemy
    /// <summary>
    /// The spawner coroutines add each enemy they create, and an OnEnemyDeath handler removes it.
    /// Enemies made through SpawnEnemy are not added.
    /// </summary>
    public List<Enemy> ActiveEnemies;
    private int EnemiesKilled = 0;
    public System.Action<Enemy> OnEnemyDeath;
    /// <summary>
    /// Places the new enemy at the player's position plus deltaPos and returns its Enemy component,
    /// which is null if the prefab has none.
    /// </summary>
    public Enemy SpawnEnemy(GameObject enemyGO, Vector3 deltaPos)
    {
        GameObject spawnedEnemy = Instantiate(enemyGO);
        spawnedEnemy.transform.position = Player.transform.position + deltaPos;
        return spawnedEnemy.GetComponent<Enemy>();
    }
    #endregion

    #region Containers and loot
    public System.Action<Container> OnContainerBlow;
    public System.Action PlayerTouchedEndOfMission;

    #region Quest
    public QuestMachine QuestMachine;
    public System.Action QuestItemCollected;
    #endregion Quest

    public Container SpawnContainer(GameObject containerGO, Vector3 spawnPosition)
    {
        Instantiate(containerGO, spawnPosition, Quaternion.Euler(Vector3.zero));
        return null;
    }

    private int CoinsCollected = 0;
    public System.Action CoinCollected;
    public GameObject CoinPrefab;

    public LootManager LootManager;
    /// <summary>
    /// The coin appears 0.4 units below the given point: an enemy at (5, 1, 0) drops a coin at (5,
    /// 0.6, 0).
    /// </summary>
    public GameObject SpawnCoin(Vector3 enemyPos)
    {
        Instantiate(CoinPrefab, enemyPos + new Vector3(0f, -0.4f,0f),Quaternion.Euler(Vector3.zero));
        return null;
    }
    public GameObject SpawnLootObject(GameObject lootSpawner, GameObject lootObject)
    {
        GameObject loot = Instantiate(lootObject, lootSpawner.transform.position, Quaternion.Euler(Vector3.zero));
        // Unity gives instances a "(Clone)" suffix; this gives the instance the prefab's name
        // instead.
        loot.name = lootObject.name;
        return loot;
    }

    #endregion Containers and loot

    #region GameBalance
    /// <summary>
    /// Loaded in SetMission and read by almost every setup step and by EndMission, so SetMission
    /// must run before any of them.
    /// </summary>
    private MissionSettings currentMission;
    #endregion GameBalance

    /// <summary>
    /// Handlers are added with +=, so they run in the order added: loot drop, coin drop, kill
    /// count, then removal from ActiveEnemies. The LootManager made here replaces any value set on
    /// the public field.
    /// </summary>
    private void Start()
    {
        ActiveEnemies = new List<Enemy>();
   
        #region ADDINGHANDLERS
        // This coin counter is what EndMission pays for, at 10 gold per coin.
        CoinCollected += () => CoinsCollected++;
        LootManager = new LootManager();

        OnEnemyDeath += LootManager.EnemyDropItemRequest;
        OnEnemyDeath += EnemyDropCoinRequest;

        EnemiesKilled = 0;
        OnEnemyDeath += (Enemy obj) => EnemiesKilled++;
        OnEnemyDeath += (Enemy obj) => ActiveEnemies.Remove(obj);

        #endregion Handlers

        #region GameObject
        // SetMission has to come before the coroutines. StartCoroutine runs each body up to its
        // first yield at once, and minisSpawner and tankSpawner read Minis and Tanks before
        // yielding, so those lists must already be filled.
        SetMission();
        StartCoroutine(enemySpawner());
        StartCoroutine(tankSpawner());
        StartCoroutine(minisSpawner());
        // SetQuest has assigned CurrentQuest by this point.
        QuestMachine.StartQuest();

        #endregion GameObjects   
    }

    private void OnMainQuestCompleted()
    {
        EndMission(true);
    }

    private void OnPlayerGotKilled()
    {
        // The result waits 1.2 seconds. If the quest completes during that wait, EndMission(true)
        // runs first and the later loss is ignored by the missionEnded guard.
        StartCoroutine(playerKilledCoroutine());
    }
    private IEnumerator playerKilledCoroutine()
    {
        yield return new WaitForSeconds(1.2f);
        EndMission(false);
    }

    private void EnemyDropCoinRequest(Enemy en)
    {
        SpawnCoin(en.gameObject.transform.position);
    }

    private void Update()
    {
        QuestMachine.Update();
        UpdateInput();
    }

    #region SetMission
    private void SetMission()
    {
        // PlayerPrefs.GetInt returns 0 when the key is missing, so the default is "Missions/0".
        int missNumber = PlayerPrefs.GetInt("LevelToLoad");
        string pathToMission = "Missions/" + missNumber;
        currentMission = Resources.Load<MissionSettings>(pathToMission);
        // This only logs; the steps below still run.
        if (currentMission == null) Debug.LogError("no curent mission was found");

        // SetModificators goes first so the difficulty is settled before anything spawns.
        // SetPlayer must come before SetWeapons, which fills Player.PlayerWeapons.
        SetModificators();
        SetPlayer(currentMission);
        SetZombies(currentMission);
        SetSpawnInterval(currentMission);
        SetLevel(currentMission.MissionLocation);
        SetQuest(currentMission);
        SetBoosts();
        SetWeapons();
        MainUI.Instance.ShowStarter();
        
    }
    public RectTransform Joystick;
    /// <summary>
    /// Melee fires only on the frame the button goes down, while ranged attacks are requested every
    /// frame the button is held. The joystick is drawn at 1.2 times its size while either axis is
    /// nonzero, and movement is sent every frame, including zero movement.
    /// </summary>
    private void UpdateInput()
    {
        if (CnInputManager.GetButtonDown("AttackMeele"))
        {
            Player.AttackMeele();
        }
        if (CnInputManager.GetButton("AttackRange"))
        {
            Player.AttackRange();
        }
        Vector2 move = new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));
        if (CnInputManager.GetAxis("Horizontal") != 0.0f || CnInputManager.GetAxis("Vertical") != 0.0f)
        {
            Joystick.localScale = Vector3.one * 1.2f;
        }
        else
        {
            Joystick.localScale = Vector3.one;
        }
        PlayerMove(move);
    }

    private void SetLevel(GameObject locationGO)
    {
        // A mission with no location prefab spawns no level object.
        if(locationGO != null)
        Instantiate(locationGO);

    }

    #region Quest
    /// <summary>
    /// Builds the quest object that matches the mission's quest type and copies its settings
    /// across. It then sets the final-boss fields, subscribes OnMainQuestCompleted so completion
    /// ends the mission as a win, and tells the UI which quest icon to show.
    /// </summary>
    private void SetQuest(MissionSettings settings)
    {
        MissionQuest quest = settings.MissionQuest;
        string questAddition = string.Empty;
        switch (quest)
        {
            case MissionQuest.Time:
                QuestOnTimeSurvival questTime = new QuestOnTimeSurvival();
                questTime.SecondsToSurvive = settings.TimeToSurvive;
                QuestMachine.CurrentQuest = questTime;
                break;
            case MissionQuest.Movement:
                QuestOnMovement questMovement = new QuestOnMovement();
                questMovement.DistanceToTravel = settings.DistanceToTravel;
                QuestMachine.CurrentQuest = questMovement;
                break;
            case MissionQuest.Loot:
                QustOnItems questOnItems = new QustOnItems();
                questOnItems.Containers = settings.Containers;
                questOnItems.EnemiesKillsToSpawnContainer = settings.EnemiesKillsToSpawnContainer;
                questOnItems.ItemsToCollect = settings.ItemsToCollect;
                QuestMachine.CurrentQuest = questOnItems;
                // Loot missions need at least one entry in Containers, because the first
                // container's name is passed to the UI as the quest addition.
                questAddition = settings.Containers[0].name;
                break;
            case MissionQuest.Boss:
                QuestOnBoss questBoss = new QuestOnBoss();
                questBoss.BossEnemyPrefab = settings.BossPrefab;
                questBoss.TimeBeforeSpawn = settings.TimeBeforeSpawn;
                questBoss.XSpawnDelta = settings.xSpawnDeltaPosiion;
                questBoss.YSpawnDelta = settings.ySpawnDeltaPosition;
                QuestMachine.CurrentQuest = questBoss;
                break;
            case MissionQuest.Enemies:
                QuestOnEnemies questE = new QuestOnEnemies();
                questE.ZombiesToKill = settings.ZombiesToKill;
                QuestMachine.CurrentQuest = questE;
                break;
            // With an unknown quest type CurrentQuest keeps whatever value it had, and the lines
            // below still use it.
            default:
                Debug.LogError("Unspecified quest!");
                break;
        }

        if (currentMission.SpawnBossAfterQuest)
        {
            QuestMachine.CurrentQuest.FinalBoss = settings.BossObject;
            QuestMachine.CurrentQuest.BossXPositionToPlayer = settings.BossSpawnPositionDeltaX;
            QuestMachine.CurrentQuest.FinalBossSpawnAfterEnd = true;
        }
        else
        {
            QuestMachine.CurrentQuest.FinalBossSpawnAfterEnd = false;
        }

        QuestMachine.CurrentQuest.QuestCompleted += OnMainQuestCompleted;
        MainUI.Instance.SetQuestSprite(quest, questAddition);

    }
    #endregion Quest

    private void SetPlayer(MissionSettings settings)
    {
        GameObject playerSpawned = Instantiate(settings.Player);
        Player = playerSpawned.GetComponent<PlayerCharacter>();
        // Subscribing here routes the player's death into the delayed loss path.
        Player.PlayerDeath += OnPlayerGotKilled;
    }

    #region Zombies
    private List<GameObject> Enemies;
    private List<GameObject> Tanks;
    public GameObject EnemyPrefab;
    public List<GameObject> Minis;
    public List<int> MinisIntervals;
    /// <summary>
    /// Fills new lists from the mission, replacing any values on the public Minis and
    /// MinisIntervals fields. MinisIntervals is paired with Minis by index, so it needs at least as
    /// many entries.
    /// </summary>
    private void SetZombies(MissionSettings settings)
    {
        Enemies = new List<GameObject>();
        foreach (var enemy in settings.Zombies)
        {
            Enemies.Add(enemy);
        }

        Tanks = new List<GameObject>();
        foreach (var tank in settings.Tanks)
        {
            Tanks.Add(tank);
        }

        Minis = new List<GameObject>();
        foreach (var mini in settings.Minis)
        {
            Minis.Add(mini);
        }

        MinisIntervals = new List<int>();
        foreach (var interval in settings.MinisInterval)
        {
            MinisIntervals.Add(interval);
        }
    }
    #endregion Zombies

    /// <summary>
    /// Constructor missions give each listed boost 3 charges that are never saved. Other missions
    /// read the player's saved boost slots, where each slot stores a boost id and the id is used to
    /// look up its count.
    /// </summary>
    private void SetBoosts()
    {
        if (currentMission.IsContructor)
        {
            int constructorAmount = currentMission.BoostsInConstructor.Length;
            PlayerActiveBoosts = new BoostType[constructorAmount];
            BoostsCount = new int[constructorAmount];
            for (int i = 0; i < constructorAmount; i++)
            {
                PlayerActiveBoosts[i] = currentMission.BoostsInConstructor[i];
                BoostsCount[i] = 3;
            }
        }
        else
        {
            #region Player_Boosts
            int boostAmount = PlayerDataHandler.PlayerActiveBoostsAmount;
            PlayerActiveBoosts = new BoostType[boostAmount];
            BoostsCount = new int[boostAmount];
            for (int i = 0; i < boostAmount; i++)
            {
                int boostIndex = PlayerDataHandler.GetPlayerActiveBoost(i);
                // The stored int is the BoostType's numeric value.
                PlayerActiveBoosts[i] = (BoostType)boostIndex;
                BoostsCount[i] = PlayerDataHandler.GetPlayerBoostCount(boostIndex);
            }
            #endregion
        }
        SetUIBoostsInfo();
    }

    /// <summary>
    /// Called at setup and after every activation. It sends all sprites and then one amount per
    /// slot.
    /// </summary>
    private void SetUIBoostsInfo()
    {
        MainUI.Instance.SetBoostsSprites(PlayerActiveBoosts);
        for (int i = 0; i < PlayerActiveBoosts.Length; i++)
        {
            MainUI.Instance.SetBoosAmount(i, BoostsCount[i]);
        }
    }

    /// <summary>
    /// Collects unique, nonzero gun ids; 0 marks an empty slot. Missions named "0" and constructor
    /// missions take the mission's Weapons array, and other missions take the player's three active
    /// gun slots. For example, Weapons {3, 0, 3, 5} gives [3, 5], which loads "Guns/3" and
    /// "Guns/5".
    /// </summary>
    private void SetWeapons()
    {
        Debug.Log("SetWeapons()");
        List<int> gunsToUpload = new List<int>();
        if (currentMission.name == "0")
        {
            Debug.Log("Weapon custom");
            for (int i = 0; i < currentMission.Weapons.Length; i++)
            {
                int gunID = currentMission.Weapons[i];
                if (gunID != 0)
                {
                    if (!gunsToUpload.Contains(gunID))
                    {
                        gunsToUpload.Add(gunID);
                    }
                }
            }
        }
        else
        {

            if (!currentMission.IsContructor)
            {
                Debug.Log("Player weapons");
                // Exactly three saved gun slots are read, indices 0 to 2.
                for (int i = 0; i < 3; i++)
                {
                    int gunID = PlayerDataHandler.GetPlayerActiveGun(i);
                    if (gunID != 0)
                    {
                        if (!gunsToUpload.Contains(gunID))
                        {
                            gunsToUpload.Add(gunID);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Weapon from constructor ");
                for (int i = 0; i < currentMission.Weapons.Length; i++)
                {
                    int gunID = currentMission.Weapons[i];
                    if (gunID != 0)
                    {
                        if (!gunsToUpload.Contains(gunID))
                        {
                            gunsToUpload.Add(gunID);
                        }
                    }
                }
            }

        }

        int gunCount = gunsToUpload.Count;
        Player.PlayerWeapons = new RangeWeapon[gunCount];
        for (int i = 0; i < gunCount; i++)
        {
            string pathToGun = "Guns/" + gunsToUpload[i].ToString();
            RangeWeapon gun = Resources.Load<RangeWeapon>(pathToGun);
            // Each loaded asset is wrapped in a new RangeWeapon built from it before it is stored
            // on the player.
            RangeWeapon gunInst = new RangeWeapon(gun);
            Player.PlayerWeapons[i] = gunInst;
        }
        Player.ChangeRangeWeapon(null);

    }

    /// <summary>
    /// Each pair holds the lower and upper bounds of a random spawn interval. tankSpawnStart is the
    /// delay before the first tank.
    /// </summary>
    private float zombieSpawnInterval1;
    private float zombieSpawnInterval2;
    private float tankSpawnStart;
    private float tankSpawnInterval1;
    private float tankSpawnInterval2;

    private void SetSpawnInterval(MissionSettings mission)
    {
        zombieSpawnInterval1 = mission.ZombieSpawnBottomInterval;
        zombieSpawnInterval2 = mission.ZombieSpawnTopInterval;
        tankSpawnStart = mission.TanksSpawnStart;
        tankSpawnInterval1 = mission.TankSpawnBottomInterval;
        tankSpawnInterval2 = mission.TankSpawnTopInterval;
    }

    #endregion SetMission

    #region MissionResult

    /// <summary>
    /// Readable by anyone and set only in SetModificators; Bullet adds PlayerDamageModificator to
    /// its damage against enemies.
    /// </summary>
    public int ZombieHPModificator { get; private set; }
    public int ZombieDamageModificator { get; private set; }
    public int PlayerHPModificator { get; private set; }
    public int PlayerDamageModificator { get; private set; }
    public float ZombieSpeedModificator { get; private set; }
    /// <summary>
    /// For missions not named "666", the parsed DifficultyName is compared with the saved
    /// LastDifficulty. If it is lower, the saved modifiers are reused; otherwise the mission's
    /// modifiers are used and saved as the new last. With last 3 and mission 2, the saved set for 3
    /// applies and "3" is shown. With mission 4, the mission's set applies and 4 is saved. Mission
    /// "666" uses its own values and saves nothing.
    /// </summary>
    private void SetModificators()
    {
        string numOfDifficulty = string.Empty;
        if (currentMission.name != "666")
        {
            if (int.Parse(currentMission.DifficultyName) < PlayerDataHandler.LastDifficulty)
            {
                ZombieDamageModificator = PlayerDataHandler.LastZombieDamageModifier;
                ZombieHPModificator = PlayerDataHandler.LastZombieHPModifier;
                ZombieSpeedModificator = PlayerDataHandler.LastZombieSpeedModifier;
                PlayerHPModificator = PlayerDataHandler.LastPlayerHPModifier;
                PlayerDamageModificator = PlayerDataHandler.LastPlayerDamageModifier;
                numOfDifficulty = PlayerDataHandler.LastDifficulty.ToString();

            }
            else
            {
                ZombieDamageModificator = currentMission.ZombieDamageModificator;
                ZombieHPModificator = currentMission.ZombieHPModificator;
                PlayerHPModificator = currentMission.PlayerHPModificator;
                PlayerDamageModificator = currentMission.PlayerDamageModificator;
                ZombieSpeedModificator = currentMission.ZombieSpeedModificator;
                PlayerDataHandler.LastDifficulty = int.Parse(currentMission.DifficultyName);
                PlayerDataHandler.LastPlayerHPModifier = currentMission.PlayerHPModificator;
                PlayerDataHandler.LastPlayerDamageModifier = currentMission.PlayerDamageModificator;
                PlayerDataHandler.LastZombieHPModifier = currentMission.ZombieHPModificator;
                PlayerDataHandler.LastZombieDamageModifier = currentMission.ZombieDamageModificator;
                PlayerDataHandler.LastZombieSpeedModifier = currentMission.ZombieSpeedModificator;
                numOfDifficulty = currentMission.DifficultyName;
            }
        }
        else
        {
            numOfDifficulty = currentMission.DifficultyName;
            ZombieDamageModificator = currentMission.ZombieDamageModificator;
            ZombieHPModificator = currentMission.ZombieHPModificator;
            PlayerHPModificator = currentMission.PlayerHPModificator;
            PlayerDamageModificator = currentMission.PlayerDamageModificator;
            ZombieSpeedModificator = currentMission.ZombieSpeedModificator;
        }
        MainUI.Instance.SetDifficultyName(numOfDifficulty);

    }
    private bool missionEnded;
    private void EndMission(bool result)
    {
        // A battle has one result: a death and a completed quest in the same moments don't both count.
        if (missionEnded) return;
        missionEnded = true;
        // With 12 coins a win pays 12*10+500 = 620 gold and a loss pays 120.
        int moneyEarned = CoinsCollected * 10;
        if (result)
        {
            moneyEarned += 500;
        }
        PlayerDataHandler.AddPlayerSomeGold(moneyEarned);
        if (result)
        {
            PlayerDataHandler.AddPlayerSomeHard(1);
            // Progress is stored per mission under the key "<name>_mission".
            PlayerPrefs.SetString(currentMission.name + "_mission", "Completed");
            // Mission names must be integers, or this throws. The next mission is unlocked only if
            // "Missions/<n+1>" exists and isn't completed already.
            int missNumber = int.Parse(currentMission.name);
            missNumber += 1;
            string pathToMission = "Missions/" + missNumber;
            MissionSettings missionnext = Resources.Load<MissionSettings>(pathToMission);
            if (missionnext != null && PlayerPrefs.GetString(missionnext.name + "_mission") != "Completed")
                PlayerPrefs.SetString(missionnext.name + "_mission", "Opened");
        }
        else
        {
            PlayerDataHandler.DeleteOneHealth();
        }
        if (result)
        {
            Player.invunerable = true;
        }
        MainUI.Instance.ShowBattleResults(result, moneyEarned, EnemiesKilled, currentMission);
    }
    #endregion MissionResult

    #region SpawningEnemiesAndEtc
    /// <summary>
    /// Waits 2 seconds, then loops forever, spawning a random regular enemy each cycle. Each spawns
    /// at a height between -4.5 and 0.7 and 2 to 10 units left or right of the player. The wait
    /// between spawns is random between the two zombie interval bounds.
    /// </summary>
    private IEnumerator enemySpawner()
    {
        yield return new WaitForSeconds(2);
        if (Enemies == null || Enemies.Count == 0)
        {
            yield break;
        }
        while (true)
        {
            int number = UnityEngine.Random.Range(0, Enemies.Count);
            GameObject enemy = GameObject.Instantiate(Enemies[number]);
            float YPOS = UnityEngine.Random.Range(-4.5f, 0.7f);
            float xPosDelta = UnityEngine.Random.Range(2f, 10f);
            // The int overload excludes the maximum, so this gives 1 or 2, and each side has an
            // even chance.
            int signofpos = UnityEngine.Random.Range(1, 3);
            if (signofpos == 2)
            {
                xPosDelta *= -1;
            }
            float XPOS = Player.transform.position.x + xPosDelta;
            enemy.transform.position = new Vector3(XPOS, YPOS, 0);
            ActiveEnemies.Add(enemy.GetComponent<Enemy>());
            float spawnInterval = UnityEngine.Random.Range(zombieSpawnInterval1, zombieSpawnInterval2);
            yield return new WaitForSeconds(spawnInterval);
        }
    }

    /// <summary>
    /// Spawns each mini once, in list order, 22 units to the player's right. Each waits its own
    /// interval after the previous one: intervals [10, 5] spawn at 10 and 15 seconds.
    /// </summary>
    private IEnumerator minisSpawner()
    {
        if (Minis == null || Minis.Count == 0)
        {
            yield break;
        }
        int currentMini = 0;
        while (currentMini < Minis.Count)
        {
            yield return new WaitForSeconds(MinisIntervals[currentMini]);
            GameObject mini = Instantiate(Minis[currentMini],
                            Player.transform.position + new Vector3(22,0,0), Quaternion.Euler(0,0,0));
            ActiveEnemies.Add(mini.GetComponent<Enemy>());
            currentMini++;
        }
    }

    /// <summary>
    /// After tankSpawnStart seconds, keeps spawning a random tank level with the player and 22
    /// units to its right. The wait between tanks is random between the two tank interval bounds.
    /// </summary>
    private IEnumerator tankSpawner()
    {
        if (Tanks.Count == 0)
        {
            yield break;
        }
        yield return new WaitForSeconds(tankSpawnStart);
        while (true)
        {
            int number = UnityEngine.Random.Range(0, Tanks.Count);
            GameObject tank = Instantiate(Tanks[number]);
            float YPos = Player.gameObject.transform.position.y;
            float Xpos = Player.gameObject.transform.position.x + 22;
            tank.transform.position = new Vector3(Xpos, YPos, 0);
            ActiveEnemies.Add(tank.GetComponent<Enemy>());
            float spawnInterval = UnityEngine.Random.Range(tankSpawnInterval1, tankSpawnInterval2);
            yield return new WaitForSeconds(spawnInterval);
        }
    }
    #endregion
}

public class PlayerBoost
{

    public BoostType Boost;
}
