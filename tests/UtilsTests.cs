using Xunit;

public class UtilsTests
{
    /// <summary>
    /// The signed turn from one heading to another, the short way round.
    /// </summary>
    [Theory]
    [InlineData(170f, -170f, 20f)]
    [InlineData(10f, 350f, -20f)]
    [InlineData(260f, 10f, 110f)]
    [InlineData(190f, 80f, -110f)]
    public void AngleDiffTurnsTheShortWayToTheTarget(float from, float to, float turn)
    {
        Assert.Equal(turn, Utils.CalcAngleDiff(from, to));
    }
}
