using UnityEngine;
using Xunit;

public class EngineTests : Lesson
{
    class Ear : EngineEventHandler
    {
        public int heard;

        public void OnEngineStop()
        {
            heard++;
        }
    }

    [Fact]
    public void ForceRampsToItsLimitSpeedFollowsWithFrictionAndStopAtBrakesEvenlyOntoThePoint()
    {
        TramController tram = null;
        Host.Build(() =>
        {
            Game();
            tram = Tram(Vector3.zero, "start", true);
        });
        Engine engine = (Engine)Get(tram, "engine");
        Ear ear = new Ear();
        engine.AddEventHandler(ear);

        Host.Run(61);
        Assert.Equal(2f, (float)Get(engine, "currentForce"), 1);
        Assert.Equal(Engine.EngineStatus.ACCELERATING, engine.Status);
        Host.Run(900);
        Assert.Equal(7f, (float)Get(engine, "currentForce"));
        Assert.Equal(10f, (float)Get(engine, "speed"), 2);

        // Braking evenly from 10 to 0 over 25 gives an average speed of 5, so it takes 5 s, and
        // the speed is 5 halfway through.
        float stopZ = tram.transform.position.z + 25f;
        engine.StopAt(new Vector2(0f, stopZ));
        Host.Run(150);
        Assert.Equal(5f, (float)Get(engine, "speed"), 1);
        Host.Run(180);
        Assert.Equal(Engine.EngineStatus.STILL, engine.Status);
        Assert.Equal(stopZ, tram.transform.position.z, 0);
        Assert.Equal(1, ear.heard);

        // StopAt on a still engine leaves it still but reports the stop to handlers again.
        engine.StopAt(new Vector2(0f, stopZ + 10f));
        Host.Run(1);
        Assert.Equal(Engine.EngineStatus.STILL, engine.Status);
        Assert.Equal(2, ear.heard);
        Assert.Empty(Host.Errors);
    }
}
