/// <summary>
/// Every value but None and Arrow is a building, loaded from Resources "Buildings/" + its name.
/// </summary>
public enum Craftable
{
    None,
    TriceratopsSkull,
    Arrow
}
