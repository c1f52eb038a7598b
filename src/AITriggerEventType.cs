/// <summary>
/// Phases of a trigger contact: entering, staying inside and leaving.
/// </summary>
public enum AITriggerEventType
{
    Enter,
    Stay,
    Exit
}
