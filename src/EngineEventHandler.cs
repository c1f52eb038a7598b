/// <summary>
/// Callback a vehicle implements to learn that its Engine has finished stopping.
/// </summary>
public interface EngineEventHandler
{
    void OnEngineStop();
}
