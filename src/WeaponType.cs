/// <summary>
/// Names ten weapon kinds, numbered 0 through 9.
/// </summary>
public enum WeaponType
{
    Gun = 0,
    MachineGun = 1,
    Shotgun = 2,
    SuperShotgun = 3,
    RocketLauncher = 4,
    Flamethrower = 5,
    Grenade = 6,
    Lightning = 7,
    Knife = 8,
    Chainsaw = 9,
}
