/*
 * Sends the constructor the weapon number parsed from the asset's name, which must be numeric.
 */
using UnityEngine;

public class ConstructorWindowWeaponItem : MonoBehaviour {

    public RangeWeapon WeaponHere;
    public void OnClickWeapon()
    {
        MapUI.Instance.Constructor.OnClicWeapon(int.Parse(WeaponHere.name));
    }
}
