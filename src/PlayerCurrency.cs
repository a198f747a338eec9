/// <summary>
/// Gold is the soft currency earned in battle; Hard is the premium one.
/// </summary>
public enum PlayerCurrency
{
    Gold,
    Hard
}
