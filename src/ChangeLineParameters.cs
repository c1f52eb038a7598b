/*
 * Holds the settings for one lane change: whether it is possible or obligatory, its angle, its
 * direction and the road width.
 */
using System.Text;

public class ChangeLineParameters
{
	public bool isPossible;

	public bool isObligatory;

	public float angle;

	public Direction direction;

	/// <summary>
	/// Every instance goes through the constructor, which overwrites this 3.5 default.
	/// </summary>
	public float roadWidth = 3.5f;

	public ChangeLineParameters(bool isPossible, bool isObligatory, float angle, Direction direction, float roadWidth)
	{
		this.isPossible = isPossible;
		this.isObligatory = isObligatory;
		this.angle = angle;
		this.direction = direction;
		this.roadWidth = roadWidth;
	}

	public string ToDebugString()
	{
		return new StringBuilder().Append("isObligatory=").Append(isObligatory).Append("\nangle=")
			.Append(angle)
			.Append("\ndirection=")
			.Append(direction)
			.ToString();
	}
}
