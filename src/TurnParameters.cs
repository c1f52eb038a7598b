/*
 * Value holder for one possible turn: its direction, flags for whether it is possible, allowed,
 * immediate or uninterruptable, its angle, a point x,y and the distance at which the turn starts.
 */
using System.Text;

public class TurnParameters
{
	public Direction direction;

	public bool isImmediate;

	public bool isPossible;

	public bool isAllowed;

	public bool isUninterruptable;

	public float angle;

	public float x;

	public float y;

	public float startTurnDist;

	/// <summary>
	/// Argument order differs from field order: isPossible and isAllowed come before isImmediate.
	/// </summary>
	public TurnParameters(Direction direction, bool isPossible, bool isAllowed, bool isImmediate, bool isUninterruptable, float angle, float x, float y, float startTurnDist)
	{
		this.direction = direction;
		this.isImmediate = isImmediate;
		this.isPossible = isPossible;
		this.isAllowed = isAllowed;
		this.isUninterruptable = isUninterruptable;
		this.angle = angle;
		this.x = x;
		this.y = y;
		this.startTurnDist = startTurnDist;
	}

	/// <summary>
	/// other must not be null, since its fields are read directly. Floats are compared exactly, and
	/// this overloads rather than overrides object.Equals.
	/// </summary>
	public bool Equals(TurnParameters other)
	{
		if (direction == other.direction && isImmediate == other.isImmediate && isPossible == other.isPossible && isAllowed == other.isAllowed && isUninterruptable == other.isUninterruptable && angle == other.angle && x == other.x && y == other.y)
		{
			return startTurnDist == other.startTurnDist;
		}
		return false;
	}

	public string ToDebugString()
	{
		return new StringBuilder().Append("isImmediate=").Append(isImmediate).Append(" isPossible=")
			.Append(isPossible)
			.Append(" isAllowed=")
			.Append(isAllowed)
			.Append(" isUninterruptable=")
			.Append(isUninterruptable)
			.Append(" angle=")
			.Append(angle)
			.Append(" x=")
			.Append(x)
			.Append(" y=")
			.Append(y)
			.Append(" startTurnDist=")
			.Append(startTurnDist)
			.ToString();
	}
}
