/// <summary>
/// Sound effects; each value indexes SoundsController.SoundClips.
/// </summary>
public enum Sounds
{
    BoostDamage,
    BoostDefence,
    BoostHeal,
    BoostSpeed,
    FallingCartridge,
    HeroDamaged,
    HeroKilled,
    MeeleAttack,
    Shoot,
    ShootAutomation,
    TakeCoin,
    TakeSgushenka,
    TakeVodka,
    ZombieDeath,
    ZombieHit
}
