/*
 * Sends this entry's boost type and icon to the constructor's boost step.
 */
using UnityEngine;

public class ConstructorWindowBoostItem : MonoBehaviour {
    public BoostType type;
    public Sprite sprite;

    public GameObject ButtonEquip;

    public void OnClickBoost() {
        MapUI.Instance.Constructor.OnClickBoost(type, sprite);
    }
}
