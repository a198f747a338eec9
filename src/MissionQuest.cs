/// <summary>
/// Main quest of a mission. Stored and read by name in the mission assets.
/// </summary>
public enum MissionQuest
{
    Time,
    Movement,
    Loot,
    Boss,
    Enemies
}
