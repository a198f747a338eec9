/// <summary>
/// Firing behaviour of a gun: its sound, animation and bullet count.
/// </summary>
public enum RangeWeaponType
{
    Pistol,
    Automatic,
    Shotgun
}
