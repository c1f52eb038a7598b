/// <summary>
/// Gear as a signed value: 1 drive, 0 park, -1 backwards.
/// </summary>
public enum EngineMode
{
    PARK = 0,
    DRIVE = 1,
    BACKWARDS = -1
}
