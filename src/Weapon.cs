/// <summary>
/// Weapon kinds, with None first so it is the default value.
/// </summary>
public enum Weapon
{
    None,
    Bow,
    Spear,
    Flint,
    Axe,
    Machete,
    PickAxe
}
