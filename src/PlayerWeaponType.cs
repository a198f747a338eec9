/// <summary>
/// Which of the hero's weapons is in hand: the melee one or a gun.
/// </summary>
public enum PlayerWeaponType
{
    Meele,
    Range
}
