/// <summary>
/// Boost kinds. Stored boost ids are cast straight to this enum, so the numbering must not change.
/// </summary>
public enum BoostType
{
    Heal25,
    Heal50,
    Heal100,
    Speed,
    Damage,
    Defence,
    Ammo50,
    Ammo100
}
