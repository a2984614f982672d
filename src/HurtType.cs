/// <summary>
/// How a hit is settled. The numbers are the ones PlayEffectData.GetAttackType gives for clip names,
/// so an "attack" clip is Attack01.
/// </summary>
public enum HurtType
{
    Attack01 = 1,
}
