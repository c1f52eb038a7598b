using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GaugesControllerTests : Lesson
{
    /// <summary>
    /// Compares up directions rather than Euler angles, so -125 and 235 count as equal.
    /// </summary>
    static void AssertNeedle(float angle, GameObject needle)
    {
        Assert.True(Quaternion.Euler(0f, 0f, angle) * Vector3.up == needle.transform.rotation * Vector3.up, needle.name + " at " + needle.transform.eulerAngles.z);
    }

    [Fact]
    public void NeedlesSweepWhenTheEngineStartsThenFollowTheEngineForce()
    {
        PlayerController player = Learner(Vector3.zero);
        GameObject speedometer = null, tachometer = null;
        Host.Build(() => Add<GaugesController>(Object("Gauges"), "playerController", player, "infoPanel", Object("Info").AddComponent<Text>(),
            "speedometerIndex", speedometer = Object("Speedometer Needle"), "tachometerIndex", tachometer = Object("Tachometer Needle")));
        Host.Run(1);

        // Starting the engine sweeps both needles to -125 degrees and back to 0 once at rest.
        Host.Run(15, "Start/Stop Engine");
        AssertNeedle(-125f, speedometer);
        AssertNeedle(-125f, tachometer);
        Host.Run(60);
        AssertNeedle(0f, speedometer);
        AssertNeedle(0f, tachometer);

        Host.Run(1, "Engine Mode Drive");
        Host.Run(1, "Hand Brake");
        Host.Run(60, "Accelerate (Keyboard)");
        float force = player.GetCurrentEngineForce();
        Assert.True(force > 1f);
        // Needles scale with engine force: -7.7 degrees per unit on the speedometer and -9 on the
        // tachometer. A force of 2 gives -15.4 and -18.
        AssertNeedle(-7.7f * force, speedometer);
        AssertNeedle(-9f * force, tachometer);
        Assert.Empty(Host.Errors);
    }
}
