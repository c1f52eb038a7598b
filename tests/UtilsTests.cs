/*
 * Checks that CalcAngleDiff returns the signed turn from one angle to the other, wrapped into
 * ±180. For 540 to -90, 540 acts as 180 and -270 wraps to 90. It also checks that only a Building
 * box between them hides the player.
 */
using UnityEngine;
using Xunit;

public class UtilsTests : Traffic
{
    [Theory]
    [InlineData(0f, 90f, 90f)]
    [InlineData(170f, -170f, 20f)]
    [InlineData(-170f, 170f, -20f)]
    [InlineData(10f, 350f, -20f)]
    [InlineData(260f, 10f, 110f)]
    [InlineData(190f, 30f, -160f)]
    [InlineData(-180f, 90f, -90f)]
    [InlineData(180f, 90f, -90f)]
    [InlineData(540f, -90f, 90f)]
    public void AngleDiffIsSignedAndWrapsAt180(float from, float to, float diff)
    {
        Assert.Equal(diff, Utils.CalcAngleDiff(from, to), 3);
    }

    [Theory]
    [InlineData(null, true)]
    [InlineData("Car", true)]
    [InlineData("Building", false)]
    public void OnlyABuildingHidesThePlayer(string between, bool visible)
    {
        Scene();
        if (between != null)
        {
            // The box sits midway on the line from the parked learner at (-500, 0, -500) to the
            // origin.
            Box(Object("Between", between, new Vector3(-250f, 0f, -250f)), new Vector3(20f, 10f, 20f), false);
        }

        Assert.Equal(visible, Utils.IsPlayerVisible(Vector3.zero));
    }
}
