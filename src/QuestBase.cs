/*
 * Base state for a quest asset: the Started, Finished and Sucessed flags, a one-shot completion
 * callback, and the final boss settings the subclasses use. FinishQuest calls QuestCompleted once
 * and then clears it, so a later finish triggers nothing.
 */
using System;
using UnityEngine;

public class QuestBase : ScriptableObject
{
    public bool Started = false;
    public bool Finished = false;
    public bool Sucessed = false;

    public Action QuestCompleted = null;
    public GameObject FinalBoss;
    public bool FinalBossSpawnAfterEnd = false;
    public float BossXPositionToPlayer;

    public virtual void StartQuest()
    {
        Started = true;
        Sucessed = false;
    }

    public virtual void FinishQuest()
    {
        Finished = true;
        Sucessed = true;

        if (QuestCompleted != null)
            QuestCompleted();

        QuestCompleted = null;
    }

    public virtual void FailQuest()
    {
        Started = true;
        Finished = true;
        Sucessed = false;
    }

    public virtual void Update()
    {
    }
}
