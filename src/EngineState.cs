/// <summary>
/// Whether an engine is started or stopped.
/// </summary>
public enum EngineState
{
    STARTED,
    STOPPED
}
