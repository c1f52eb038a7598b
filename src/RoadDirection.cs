/// <summary>
/// Direction of a road: DOWN, LEFT, RIGTH or UP.
/// </summary>
public enum RoadDirection
{
    DOWN,
    LEFT,
    RIGTH,
    UP
}
