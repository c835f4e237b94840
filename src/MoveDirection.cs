/// <summary>
/// The four directions given to the move buttons.
/// </summary>
public enum MoveDirection
{
    Forward,
    Backwards,
    Left,
    Right
}
