/// <summary>
/// Whether a traffic light is switched on or off.
/// </summary>
public enum TLState
{
    ON, OFF
}
