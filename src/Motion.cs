/// <summary>
/// Motion states a vehicle reports; Engine maps its own status onto these.
/// </summary>
public enum Motion
{
    STANDING,
    ACCELERATING,
    MOVING,
    DECELERATING,
    DEAD,
    STOPPING
}
