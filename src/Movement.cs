/// <summary>
/// Kind of maneuver a car performs: straight, turning or CHANGE_LINE.
/// </summary>
public enum Movement
{
    STRAIGHT,
    TURN,
    CHANGE_LINE
}
