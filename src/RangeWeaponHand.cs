/// <summary>
/// Whether a gun is held in one hand or two; picks the hand sprites shown.
/// </summary>
public enum RangeWeaponHand
{
    OneHanded,
    TwoHanded
}
