/*
 * Tests the tram. It starts only when the player reaches its start sensor, then stops at the point
 * a stop sensor gives, opens its doors, closes them and drives on. A turn sensor halts it, then it
 * turns and resumes at its old speed, and only once. After the first stop, the tutor speaks only
 * in one section and with the player inside a position window.
 */
using UnityEngine;
using Xunit;

public class TramControllerTests : Lesson
{
    [Fact]
    public void TramStartsAtItsSensorStopsOnTheStopPointOpensItsDoorsAndDrivesOn()
    {
        PlayerController player = Learner(new Vector3(10f, 0f, 0f));
        TramController tram = null;
        Host.Build(() =>
        {
            // The two Vector2 values bound the player's x and z. The theory below shows x 15
            // counts as inside and 15.1 as outside.
            tram = Tram(Vector3.zero, "playerPosMin", new Vector2(5f, 15f), "playerPosMax", new Vector2(15f, 25f));
            Host.Set(tram, "playerTransform", player.transform);
            Add<StartTramSensorController>(Sensor("Start Tram", "Untagged", new Vector3(10f, 0f, 20f)), "tram", tram);
            Add<TramStopSensor>(Sensor("Tram Stop", "TramStopSensor", new Vector3(0f, 0f, 40f)), "stopPoint", new Vector2(0f, 50f));
        });
        // The player at x 10, z 0 is not on the start sensor, so the tram stays at the origin.
        Host.Run(60);
        Assert.Equal(Vector3.zero, tram.transform.position);

        ScoreEventLogger.logger.currentEventSequenceType = ScoreEventSequenceType.Seitenstrasse1;
        player.transform.position = new Vector3(10f, 0f, 20f);
        Host.Run(660);
        // The stop point's second component, 50, is met as the tram's z.
        Assert.InRange(tram.transform.position.z, 49.8f, 50.1f);
        Assert.True(tram.areDoorsOpen);

        Host.Run(540);
        Assert.False(tram.areDoorsOpen);
        Assert.Equal(TutorMessage.MSGN_SIM2_AFTER1STSTOP, TutorController.GetTutor().GetCurrentMessage());
        Assert.True(tram.transform.position.z > 50.2f);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void TurnSensorHaltsTheTramForTheTurnWhichGoesOnFromItsEndAtTheOldSpeedOnce()
    {
        TramController tram = null;
        Host.Build(() =>
        {
            Game();
            tram = Tram(Vector3.zero, "start", true);
            Sensor("Tram Turn", "TramTurnSensor", new Vector3(0f, 0f, 80f));
        });
        Engine engine = (Engine)Get(tram, "engine");
        Host.Run(1);
        // Steps single frames until the engine reports STILL, for at most 1200 frames.
        for (int i = 0; i < 1200 && engine.Status != Engine.EngineStatus.STILL; i++)
        {
            Host.Frame();
        }
        Vector3 turnStart = tram.transform.position;
        // The speed before the halt, to compare with the speed after the turn.
        float speed = (float)Get(engine, "speed");
        Assert.InRange(turnStart.z, 74f, 75f);

        // The tram waits in place for 119 frames. Three frames later it runs STEADY at the old
        // speed, faces -x and sits 35.552 behind its halt point in z.
        Host.Run(119);
        Assert.Equal(turnStart, tram.transform.position);
        Host.Run(3);
        Assert.Equal(Engine.EngineStatus.STEADY, engine.Status);
        Assert.Equal((float)Get(engine, "speed"), speed, 1);
        Assert.Equal(-1f, tram.GetForward().x, 3);
        Assert.InRange(tram.transform.position.x, -12.3f - speed / 10f, -12.3f);
        Assert.Equal(turnStart.z - 35.552f, tram.transform.position.z, 3);

        // The tram is put back at z 70 facing +z. After 120 frames it has passed z 85, so the
        // sensor does not halt it a second time.
        tram.transform.position = new Vector3(0f, 0f, 70f);
        tram.transform.rotation = Quaternion.identity;
        Host.Run(120);
        Assert.True(tram.transform.position.z > 85f);
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(ScoreEventSequenceType.Seitenstrasse1, 15f, true)]
    [InlineData(ScoreEventSequenceType.Seitenstrasse1, 15.1f, false)]
    [InlineData(ScoreEventSequenceType.Seitenstrasse2, 10f, false)]
    public void AfterTheFirstStopTheTutorSpeaksInSeitenstrasse1WithThePlayerInTheWindow(ScoreEventSequenceType section, float playerX, bool speaks)
    {
        PlayerController player = Learner(new Vector3(playerX, 0f, 20f));
        TramController tram = null;
        Host.Build(() =>
        {
            tram = Tram(Vector3.zero, "playerPosMin", new Vector2(5f, 15f), "playerPosMax", new Vector2(15f, 25f));
            Host.Set(tram, "playerTransform", player.transform);
        });
        Host.Run(1);
        ScoreEventLogger.logger.currentEventSequenceType = section;

        // Calling OnEngineStop directly stands in for arriving at a stop; 560 frames later the
        // doors are closed again.
        tram.OnEngineStop();
        Host.Run(560);

        Assert.False(tram.areDoorsOpen);
        Assert.Equal(speaks, TutorController.GetTutor().GetCurrentMessage() == TutorMessage.MSGN_SIM2_AFTER1STSTOP);
        Assert.Empty(Host.Errors);
    }
}
