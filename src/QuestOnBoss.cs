/*
 * Counts down TimeBeforeSpawn seconds on screen, then spawns the boss through BattleController and
 * finishes when that boss's death is reported. The base finish is deferred until the player
 * touches the end of the map, and a hand hint is shown in the meantime.
 */
using System.Collections;
using UnityEngine;

[CreateAssetMenu(fileName = "QuestOnBoss", menuName = "Quests/QuestOnBoss")]
public class QuestOnBoss : QuestBase
{
    public GameObject BossEnemyPrefab;
    public float XSpawnDelta;
    public float YSpawnDelta;
    public int TimeBeforeSpawn;

    int currentSeconds;
    Enemy spawnedBoss;

    public override void StartQuest()
    {
        currentSeconds = 0;
        base.StartQuest();
        MainUI.Instance.SetQuestInfo(TimeBeforeSpawn);
        BattleController.Instance.StartCoroutine(bossSpawner());
    }

    public override void FinishQuest()
    {
        BattleController.Instance.Player.PlayerTouchEndOfMission += () => { base.FinishQuest(); };
        MainUI.Instance.ShowHand();
    }

    public override void FailQuest()
    {
        base.FailQuest();
    }
    
    public override void Update()
    {
        base.Update();
    }

    /// <summary>
    /// With a TimeBeforeSpawn of 3, the display shows 3, 2, 1 and 0, and the boss appears three
    /// seconds after the start.
    /// </summary>
    IEnumerator bossSpawner()
    {
        while (currentSeconds < TimeBeforeSpawn)
        {
            currentSeconds++;
            MainUI.Instance.SetQuestInfo(TimeBeforeSpawn - currentSeconds);
            yield return new WaitForSeconds(1);
        }

        spawnedBoss = BattleController.Instance.SpawnEnemy(BossEnemyPrefab, new Vector3(XSpawnDelta, YSpawnDelta, 0));
        BattleController.Instance.OnEnemyDeath += DeathWatcher;

        MainUI.Instance.SetQuestInfo("Убейте босса!");
    }

    void DeathWatcher(Enemy enemy)
    {
        if (spawnedBoss && enemy == spawnedBoss)
            FinishQuest();
    }
}
