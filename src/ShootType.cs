/// <summary>
/// Firing modes, in the order of FireArm's switch and of its sounds array.
/// </summary>
public enum ShootType
{
    Sniper,
    Shotgun,
    Ak,
    Heavy,
    Pistol
}
