using UnityEngine;
using Xunit;

public class CamerasMovementControllerTests : Lesson
{
    /// <summary>
    /// One second with these keys held moves the free camera by (x, y, z) and turns it by yaw.
    /// </summary>
    [Theory]
    [InlineData("UpArrow", 0f, 0f, 2f, 0f)]
    [InlineData("UpArrow LeftShift", 0f, 0f, 4f, 0f)]
    [InlineData("DownArrow RightControl", 0f, -2f, 0f, 0f)]
    [InlineData("RightArrow UpArrow", 2f, 0f, 0f, 0f)]
    [InlineData("LeftArrow LeftControl", 0f, 0f, 0f, -30f)]
    [InlineData("LeftArrow LeftControl RightShift", 0f, 0f, 0f, -60f)]
    public void ArrowKeysMoveAndTurnTheFreeCamera(string keys, float x, float y, float z, float yaw)
    {
        CamerasMovementController camera = null;
        Host.Build(() => camera = Add<CamerasMovementController>(Object("Free Camera"), "speed", 2f));

        Host.Run(60, keys.Split(' '));

        Assert.True((camera.transform.position - new Vector3(x, y, z)).magnitude < 1e-3f, camera.transform.position.ToString());
        Vector3 forward = camera.transform.forward;
        Assert.Equal(yaw, Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 2);
    }
}
