/// <summary>
/// What an AI agent targets, with explicit values from 0 to 2.
/// </summary>
public enum AITargetType
{
    None = 0,
    Visual_Player = 1,
    Waypoint = 2
}
