/// <summary>
/// Blinker setting as a signed side: -1 left, 0 off, 1 right.
/// </summary>
public enum BlinkerMode
{
    OFF = 0,
    LEFT = -1,
    RIGHT = 1
}
