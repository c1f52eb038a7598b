/// <summary>
/// Four travel or turn directions, returned by Car as its turn direction.
/// </summary>
public enum Direction
{
    LEFT,
    RIGHT,
    FORWARD,
    BACKWARDS
}
