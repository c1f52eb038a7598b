/// <summary>
/// Whether the handbrake is on or off; ON is the default value.
/// </summary>
public enum HandbrakeState
{
    ON, OFF
}
