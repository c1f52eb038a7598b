using UnityEngine;
using Xunit;

public class EngineModeIndicatorControllerTests : Lesson
{
    [Fact]
    public void IndicatorShowsTheGearReachedThroughParkAndLogsIt()
    {
        Learner(Vector3.zero, Steps(ScoreEvent.ENGINE_MODE_PARK, ScoreEvent.ENGINE_MODE_DRIVE, ScoreEvent.ENGINE_MODE_PARK, ScoreEvent.ENGINE_MODE_BACKWARDS));
        Texture park = new Texture(), drive = new Texture(), backwards = new Texture();
        Renderer renderer = null;
        Host.Build(() => Add<EngineModeIndicatorController>(Object("Engine Mode Indicator"),
            "parkTexture", park, "driveTexture", drive, "backwardsTexture", backwards, "renderer", renderer = Object("Gear Lamp").AddComponent<Renderer>()));
        Host.Run(1);
        Assert.Same(park, renderer.material.mainTexture);

        // Drive can only be reached from park. Backwards pressed in drive keeps drive, and only
        // the four changes through park are scored.
        string[] presses = { "Engine Mode Drive", "Engine Mode Backwards", "Engine Mode Park", "Engine Mode Drive", "Engine Mode Park", "Engine Mode Backwards" };
        Texture[] shown = { drive, drive, park, drive, park, backwards };
        for (int i = 0; i < presses.Length; i++)
        {
            Host.Run(1, presses[i]);
            Assert.Same(shown[i], renderer.material.mainTexture);
        }
        Assert.Equal(new[] { true, true, true, true }, Scored());
        Assert.Empty(Host.Errors);
    }
}
