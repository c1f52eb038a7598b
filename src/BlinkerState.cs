/// <summary>
/// On or off flag for a blinker, with OFF as the default value.
/// </summary>
public enum BlinkerState {
    OFF,
    ON
}
