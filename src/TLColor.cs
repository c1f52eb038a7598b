/// <summary>
/// Traffic light colors; RED is the default value.
/// </summary>
public enum TLColor {
    RED,
    YELLOW,
    GREEN
}
