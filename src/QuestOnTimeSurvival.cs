/*
 * Counts survived seconds in a coroutine on BattleController. After SecondsToSurvive of them, the
 * quest completes directly or after a final boss dies, and failing stops the count. The base
 * finish waits until the player touches the end of the map, with a hand hint shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "QuestOnTimeSurvival", menuName = "Quests/QuestOnTimeSurvival")]
public class QuestOnTimeSurvival : QuestBase
{
    public int SecondsToSurvive;
    int currentSecondsSurvived;
    /// <summary>
    /// Kept so that FailQuest can stop the running count; cleared when the count ends.
    /// </summary>
    Coroutine clocksCoroutine;

    public override void StartQuest()
    {
        currentSecondsSurvived = 0;
        clocksCoroutine = BattleController.Instance.StartCoroutine(surviveClocks());
        base.StartQuest();
    }

    public override void FinishQuest()
    {
        BattleController.Instance.Player.PlayerTouchEndOfMission += () => { base.FinishQuest(); };
        MainUI.Instance.ShowHand();
    }

    public override void Update()
    {
        base.Update();
    }

    public override void FailQuest()
    {
        BattleController.Instance.StopCoroutine(clocksCoroutine);
        currentSecondsSurvived = 0;
        base.FailQuest();
    }

    IEnumerator surviveClocks()
    {
        // The remaining time is shown before each one-second wait: with 3 seconds the display
        // reads 3, 2, 1, then 0 when the time is up.
        while (currentSecondsSurvived < SecondsToSurvive)
        {
            MainUI.Instance.SetQuestInfo(SecondsToSurvive - currentSecondsSurvived);
            yield return new WaitForSeconds(1);
            currentSecondsSurvived++;
        }
        MainUI.Instance.SetQuestInfo(0);

        if (FinalBossSpawnAfterEnd)
        {
            Enemy boss = Instantiate(FinalBoss, BattleController.Instance.Player.transform.position + Vector3.right * BossXPositionToPlayer, Quaternion.Euler(Vector3.zero)).GetComponent<Enemy>();

            boss.DeathAction += () => { FinishQuest(); };
        }
        else
        {
            FinishQuest();
        }

        clocksCoroutine = null;
    }
}
