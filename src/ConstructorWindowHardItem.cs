/*
 * Holds a hard currency amount and a parameterless click handler.
 */
using UnityEngine;

public class ConstructorWindowHardItem : MonoBehaviour {

    public int Hard;
    public void OnClickHardItem()
    {
    }
}
