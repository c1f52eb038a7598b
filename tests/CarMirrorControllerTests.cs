/*
 * Holds the left mirror key and checks that the mirror shows its reflection material while its
 * camera is switched on and off. It then checks that releasing the key restores the muted material
 * and leaves the camera inactive.
 */
using UnityEngine;
using Xunit;

public class CarMirrorControllerTests : Lesson
{
    [Fact]
    public void MirrorReflectsAndRunsItsCameraOnlyWhileTheDriverChecksIt()
    {
        Learner(Vector3.zero);
        Material muted = Mat("Muted Mirror"), reflection = Mat("Mirror Reflection");
        GameObject camera = null;
        Renderer mirror = null;
        Host.Build(() =>
        {
            GameObject obj = Object("Left Mirror");
            mirror = obj.AddComponent<Renderer>();
            mirror.material = muted;
            camera = Object("Left Mirror Camera");
            camera.SetActive(false);
            Add<CarMirrorController>(obj, "gameController", GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>(),
                "maxFPS", 10f, "mirrorCamera", camera, "mutedMaterial", muted, "reflectionMaterial", reflection);
        });
        Host.Run(10);

        int switches = 0;
        for (int i = 0; i < 30; i++)
        {
            bool on = camera.activeSelf;
            Host.Run(1, "Left Mirror");
            switches += on == camera.activeSelf ? 0 : 1;
            Assert.Same(reflection, mirror.shared[0]);
        }
        // The camera must change state at least twice in 30 held steps with maxFPS 10. The exact
        // count is left open.
        Assert.InRange(switches, 2, 30);

        Host.Run(10);
        Assert.Same(muted, mirror.shared[0]);
        Assert.False(camera.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
