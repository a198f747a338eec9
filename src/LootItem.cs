/*
 * Base for pickups; GetCollected does nothing here, and subclasses override it.
 */
using UnityEngine;

public class LootItem : MonoBehaviour {

    public virtual void GetCollected() {} 

}
