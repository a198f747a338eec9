/*
 * Counts enemy deaths reported by BattleController and completes when the count reaches
 * ZombiesToKill. It completes either at once or after an optional final boss dies; that boss is
 * spawned BossXPositionToPlayer units to the player's right. The base finish waits until the
 * player touches the end of the map.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "QuestOnEnemies", menuName = "Quests/QuestOnEnemies")]
public class QuestOnEnemies : QuestBase
{
    public int ZombiesToKill;
    int currentZombiesKilled;

    public override void StartQuest()
    {
        currentZombiesKilled = 0;
        base.StartQuest();
        BattleController.Instance.OnEnemyDeath += OnEnemyKilled;
        MainUI.Instance.SetQuestInfo(currentZombiesKilled, ZombiesToKill);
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

    void OnEnemyKilled(Enemy enemy)
    {
        // Keeps counting after the target is reached, but only the kill that reaches it finishes the
        // quest or spawns the final boss.
        currentZombiesKilled++;
        MainUI.Instance.SetQuestInfo(currentZombiesKilled, ZombiesToKill);
        // Equality is exact, so a target of 0 or less is never reached, because the count is
        // already 1 after the first kill.
        if (currentZombiesKilled==ZombiesToKill)
        {
            if (FinalBossSpawnAfterEnd)
            {
                Enemy boss = Instantiate(FinalBoss, BattleController.Instance.Player.transform.position + Vector3.right * BossXPositionToPlayer, Quaternion.Euler(Vector3.zero)).GetComponent<Enemy>();

                boss.DeathAction += () => { FinishQuest(); };
            }
            else
            {
                FinishQuest();
            }
        }
    }
}
