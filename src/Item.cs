/// <summary>
/// The kinds the bag counts; saves store their integers.
/// </summary>
public enum Item
{
    None,
    Stick,
    Leaf,
    Stone,
    Log,
    Flax,
    Arrow
}
