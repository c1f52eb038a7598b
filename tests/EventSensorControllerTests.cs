using UnityEngine;
using Xunit;

public class EventSensorControllerTests : Lesson
{
    /// <summary>
    /// Wires a lamp to its button with event logging on. isOn is the starting state, and the test
    /// relies on the first press of an on lamp logging its off event.
    /// </summary>
    static void Lamp(string button, bool isOn, ScoreEvent on, ScoreEvent off)
    {
        Add<TwoStateIndicatorController>(Object(button), "renderer", Object(button + " Lamp").AddComponent<Renderer>(),
            "button", button, "isOn", isOn, "logEvent", true, "switchOnEvent", on, "switchOffEvent", off);
    }

    [Fact]
    public void ParkingHintsTheFirstMissingStepEveryFiveSecondsThenFinishesTheGame()
    {
        PlayerController player = Learner(Vector3.zero, Route(Sequence(ScoreEventSequenceType.Parkieren, new[] {
            ScoreEvent.WAIT_FOR_PARKING, ScoreEvent.ARRIVE_TO_PARKINGPLACE, ScoreEvent.SPEED_BECAME_ZERO,
            ScoreEvent.PRESS_BRAKE, ScoreEvent.LOOK_AT_REAR_MIRROR, ScoreEvent.SWITCH_RIGHT_BLINKER_OFF,
            ScoreEvent.ENGINE_MODE_PARK, ScoreEvent.STOP_ENGINE, ScoreEvent.APPLYHANDBRAKE })));
        ScorePanelController scores = ScorePanel();
        Add<EngineModeIndicatorController>(Object("Gear"), "renderer", Object("Gear Lamp").AddComponent<Renderer>());
        Lamp("Start/Stop Engine", true, ScoreEvent.START_ENGINE, ScoreEvent.STOP_ENGINE);
        Lamp("Hand Brake", false, ScoreEvent.APPLYHANDBRAKE, ScoreEvent.RELEASE_HANDBRAKE);
        Sensor<EventSequenceSwitchSensorController>(new Vector3(0f, 0f, 10f), "eventSequenceType", ScoreEventSequenceType.Parkieren);
        Sensor<EventSensorController>(new Vector3(0f, 0f, 20f), "eventSequenceType", ScoreEventSequenceType.Parkieren,
            "scoreEvent", ScoreEvent.WAIT_FOR_PARKING, "triggerEnityTag", "Player");
        Host.AddResource("Sounds/Tutor/German/msg26", new AudioClip(30f));
        Host.Run(1, "Engine Mode Drive");
        player.transform.position = new Vector3(0f, 0f, 10f);
        Host.Run(1);
        player.transform.position = new Vector3(0f, 0f, 20f);
        Host.Run(1);
        TutorController tutor = TutorController.GetTutor();

        Host.Run(150);
        // Stepping out of the sensor and back in makes its trigger fire a second time.
        player.transform.position = new Vector3(0f, 0f, 30f);
        Host.Run(1);
        player.transform.position = new Vector3(0f, 0f, 20f);
        Host.Run(150);
        Assert.Equal(TutorMessage.MSGN_PARK, tutor.GetCurrentMessage());
        // Cleared by hand so the following asserts show which hint, if any, a later poll raises.
        tutor.PlayMessage(TutorMessage.NONE);
        Host.Run(300);
        Assert.Equal(TutorMessage.NONE, tutor.GetCurrentMessage());
        // With Park engaged, the next missing step is STOP_ENGINE. Its hint is still absent 300
        // frames on and present only after 600.
        Host.Run(1, "Engine Mode Park");
        Host.Run(300);
        Assert.Equal(TutorMessage.NONE, tutor.GetCurrentMessage());
        Host.Run(300);
        Assert.Equal(TutorMessage.MSGN_E_STOPENGINE, tutor.GetCurrentMessage());
        // Stopping the engine and applying the handbrake complete the sequence, so the farewell
        // plays instead of a hint.
        Host.Run(1, "Start/Stop Engine");
        Host.Run(1, "Hand Brake");
        Host.Run(300);
        Assert.Equal(TutorMessage.MSGN_PARKPLATZ, tutor.GetCurrentMessage());
        GameObject weiter = (GameObject)Get(scores, "weiterButton");
        // The weiter button is up after 700 frames and hidden again within the next 30.
        Host.Run(700);
        Assert.True(weiter.activeSelf);
        Host.Run(30);
        Assert.False(weiter.activeSelf);
        Assert.Empty(Host.Errors);
    }
}
