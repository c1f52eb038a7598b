/// <summary>
/// The pedestrian standing still; it watches for the player through AIPedestrianState.
/// </summary>
public class AIPedestrianStateIdle : AIPedestrianState
{
	public override AIStateType GetStateType()
	{
		return AIStateType.Idle;
	}
}
