/// <summary>
/// Directions a camera view can face: forward, three mirrors and two side windows.
/// </summary>
public enum CameraDirection
{
    FORWARD,
    LEFT_MIRROR,
    LEFT_WINDOW,
    REAR_MIRROR,
    RIGHT_MIRROR,
    RIGHT_WINDOW
}
