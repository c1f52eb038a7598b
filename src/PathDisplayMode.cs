/// <summary>
/// How paths are drawn: not at all, as connections, or as paths.
/// </summary>
public enum PathDisplayMode
{
    None,
    Connections,
    Paths
}
