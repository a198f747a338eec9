/*
 * Holds the quest list and the current quest. A quest is selected by index, started, updated on
 * each call while started and unfinished, and dropped once it reports completion.
 */
using UnityEngine;

public class QuestMachine : ScriptableObject
{
    public QuestBase[] Quests;
    public QuestBase CurrentQuest;

    public void SelectQuestByNumber(int questNumber)
    {
        // An index past the end keeps the previous selection.
        if (questNumber < Quests.Length)
        {
            CurrentQuest = Quests[questNumber];
        }
    }

    public void StartQuest()
    {
        if (CurrentQuest!=null)
        {
            CurrentQuest.StartQuest();
            CurrentQuest.QuestCompleted += CurrentQuest_QuestCompleted;
        }
    }


    public void Update()
    {
        if (CurrentQuest && CurrentQuest.Started && !CurrentQuest.Finished)
            CurrentQuest.Update();
    }

    public void CurrentQuest_QuestCompleted()
    {
        CurrentQuest.QuestCompleted = null;
        CurrentQuest = null;
    }
}
