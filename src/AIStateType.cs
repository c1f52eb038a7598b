/// <summary>
/// States an AI agent can be in: none, idle or patrolling.
/// </summary>
public enum AIStateType
{
    None,
    Idle,
    Patrol
}
