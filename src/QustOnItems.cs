/*
 * Every EnemiesKillsToSpawnContainer enemy deaths, this quest spawns a container where the last
 * enemy died. Each QuestItemCollected event from BattleController counts one item, until
 * ItemsToCollect is reached. Completion then happens directly or after a final boss dies, and the
 * base finish waits until the player touches the end of the map.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "QustOnItems", menuName = "Quests/QustOnItems")]
public class QustOnItems : QuestBase
{
    public GameObject[] Containers;
    public int ItemsToCollect;
    public int EnemiesKillsToSpawnContainer;

    int collectedItems;
    int killedEnemies;

    public override void StartQuest()
    {
        collectedItems = 0;
        killedEnemies = 0;
        MainUI.Instance.SetQuestInfo(collectedItems, ItemsToCollect);
        base.StartQuest();
        BattleController.Instance.QuestItemCollected += QuestItemCollected;
        BattleController.Instance.OnEnemyDeath += EnemyDeath;
    }

    public override void FinishQuest()
    {
        // Assigning null removes every QuestItemCollected subscriber, not only this quest's.
        BattleController.Instance.QuestItemCollected = null;
        BattleController.Instance.OnEnemyDeath -= EnemyDeath;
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

    void EnemyDeath(Enemy enemy)
    {
        killedEnemies++;
        // With a value of 5, a container appears on kills 5, 10, 15 and so on.
        if (killedEnemies % EnemiesKillsToSpawnContainer == 0)
        {
            // Subtracting Vector3.down places the container 1.3 units above the enemy.
            BattleController.Instance.SpawnContainer(Containers[0], enemy.transform.position - (Vector3.down * 1.3f));
        }
    }

    void QuestItemCollected()
    {
        collectedItems++;
        MainUI.Instance.SetQuestInfo(collectedItems, ItemsToCollect);

        if (collectedItems == ItemsToCollect)
        {        
            if (FinalBossSpawnAfterEnd)
            {
                Enemy boss = Instantiate(FinalBoss, BattleController.Instance.Player.transform.position + Vector3.right*BossXPositionToPlayer, Quaternion.Euler(Vector3.zero)).GetComponent<Enemy>();

                boss.DeathAction += () => { FinishQuest(); };
            }
            else
            {
                FinishQuest();
            }
        }
    }
}
