/*
 * Measures how far right the player has moved from where the quest started, and completes once
 * that reaches DistanceToTravel, either directly or after a final boss dies. Here FinishQuest
 * calls the base at once, so Finished is set without reaching the end of the map.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "QuestOnMovement", menuName = "Quests/QuestOnMovement")]
public class QuestOnMovement : QuestBase
{
    public float DistanceToTravel;
    float traveledDistance;
    float playerStartPositionX;
    bool finalBossSpawned;

    public override void StartQuest()
    {
        playerStartPositionX = BattleController.Instance.Player.transform.position.x;
        traveledDistance = 0;
        base.StartQuest();
    }

    public override void FinishQuest()
    {
        base.FinishQuest();
    }

    public override void FailQuest()
    {
        base.FailQuest();
    }

    public override void Update()
    {
        if (!Finished)
        {
            base.Update();
            // Keeps the furthest rightward distance reached: starting at x 5, walking to 15 and
            // then back to 12 leaves 10.
            if (traveledDistance < (BattleController.Instance.Player.transform.position.x - playerStartPositionX))
                traveledDistance = (BattleController.Instance.Player.transform.position.x - playerStartPositionX);

            if (traveledDistance < 0) //Backwalking
                traveledDistance = 0;

            // Checked every frame once reached; Finished stays false while the final boss lives, so
            // the boss is spawned only once.
            if (traveledDistance >= DistanceToTravel && !finalBossSpawned)
            {
                if (FinalBossSpawnAfterEnd)
                {
                    finalBossSpawned = true;
                    Enemy boss = Instantiate(FinalBoss, BattleController.Instance.Player.transform.position + Vector3.right * BossXPositionToPlayer, Quaternion.Euler(Vector3.zero)).GetComponent<Enemy>();

                    boss.DeathAction += () => { FinishQuest(); };
                }
                else
                {
                    FinishQuest();
                }
            }
            
            // Shows the distance still to go on every update until the quest finishes, for example
            // 20 - 10 = 10.
            MainUI.Instance.SetQuestInfo(DistanceToTravel - traveledDistance);
        }

    }
}
