/*
 * A Container that adds nothing, so it blows up and drops loot the same way.
 */
using UnityEngine;

public class QuestCollectionContainer : Container {
}
