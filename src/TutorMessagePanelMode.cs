/// <summary>
/// Display modes for a tutor message panel: normal or warning.
/// </summary>
public enum TutorMessagePanelMode
{
    NORMAL,
    WARNING
}
