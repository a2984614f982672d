/// <summary>
/// How a bullet flies.
/// </summary>
public enum BulletType
{
    Line,
}
