using System;
using System.IO;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class GameControllerTests : Lesson
{
    [Fact]
    public void LanguageKeySwitchesSavesAndReplaysTheTutorMessageInIt()
    {
        Learner(Vector3.zero, Route());
        AudioClip italian = new AudioClip(1f);
        Host.AddResource("Sounds/Tutor/Italian/msg10", italian);
        Host.Run(1);
        TutorController tutor = TutorController.GetTutor();
        // A message is playing beforehand so the language switch has something to replay.
        tutor.PlayMessage(TutorMessage.MSGN_SIM2_AFTERCIRCLE);

        // F5 changes no setting, so no config file is written yet.
        Host.Run(1, "F5");
        Assert.False(Config.DataFileExist());
        // F7 selects Italian, saved as the 4-byte little-endian int 2. The current message is then
        // re-shown and replayed with the Italian clip.
        Host.Run(1, "F7");
        Assert.Equal(Language.ITALIAN, Config.GetLanguage());
        Assert.Equal(new byte[] { 2, 0, 0, 0 }, File.ReadAllBytes(Path.Combine(dataPath, "Config.dat")));
        Assert.Equal("Ora continua fino al semaforo e poi vai a destra.", tutor.messagePanel.messageText.text);
        Assert.Same(italian, tutor.audioSource.clip);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FrameRateIsMeasuredOverATenthOfASecondAndShown()
    {
        // At 0.02 s per frame, a 0.1 s window spans 5 frames, giving 5 / 0.1 = 50 fps. 13 frames
        // leave room for at least one full window.
        Host.FrameStep = 0.02f;
        Learner(Vector3.zero);
        FPSController meter = Add<FPSController>(Object("FPS"), "display", Object("FPS Text").AddComponent<Text>());
        Host.Run(13);

        float speed = GameController.GetGameController().RenderingSpeed;
        Assert.Equal(50f, speed, 3);
        // The display is the default float formatting followed by two newlines.
        Assert.Equal("FPS: " + speed + "\n\n", meter.display.text);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PauseHoldsCarsPedestriansLightPhasesAndWaitsUntilResumed()
    {
        Config.SetLanguage(Language.ENGLISH);
        PlayerController player = Learner(Vector3.zero, Route());
        GameObject car = Object("AI Car", "Car", new Vector3(50f, 0f, 0f));
        Box(car, new Vector3(1.8f, 1.5f, 4.6f), false);
        car.AddComponent<CarController>();
        GameObject walker = Object("Pedestrian", "Pedestrian", new Vector3(-50f, 0f, 0f));
        walker.AddComponent<NavMeshAgent>();
        walker.AddComponent<Animation>();
        Add<PedestrianController>(walker, "wayPoints", new[] { Object("Waypoint", position: new Vector3(-50f, 0f, 100f)).transform });
        TrafficLightController light = Object("Traffic Light").AddComponent<TrafficLightController>();
        TrafficLightStateList phases = ScriptableObject.CreateInstance<TrafficLightStateList>();
        // Two 4 s phases. A change in stepNum shows the phases advance.
        Host.Set(phases, "_stateList", new[] {
            new TrafficLightStateList.TrafficLightState { duration = 4f, car_1 = TLColor.GREEN },
            new TrafficLightStateList.TrafficLightState { duration = 4f } });
        TrafficLightSwitchController lights = Add<TrafficLightSwitchController>(Object("Crossroad"), "_stateList", phases, "isActive", true);
        // Every light slot the switch controller reads points at the same light.
        foreach (string name in new[] { "C1P3", "C2C3", "C4P1", "C5C6", "P1", "P2L", "P2R", "P3", "P4L", "P4R" })
        {
            Host.Set(lights, "trafficLight" + name, light);
        }
        Sensor<EventSensorController>(new Vector3(0f, 0f, 10f), "eventSequenceType", ScoreEventSequenceType.Parkieren,
            "scoreEvent", ScoreEvent.WAIT_FOR_PARKING, "triggerEnityTag", "Player");
        ReadyToDrive();
        // A one-step Parkieren counts as parked at the first poll, 5 s on; the farewell then
        // plays, without parts in English.
        ScoreEventLogger.logger.currentEventSequenceType = ScoreEventSequenceType.Parkieren;
        player.transform.position = new Vector3(0f, 0f, 10f);
        Host.Run(60, "Accelerate (Keyboard)");
        GameController game = GameController.GetGameController();
        TutorController tutor = TutorController.GetTutor();

        // While paused, the held accelerator, the car AI, the pedestrian and the light phases all
        // stay frozen for 600 frames.
        game.PauseGame();
        Transform[] moving = { player.transform, car.transform, walker.transform };
        Vector3[] before = Array.ConvertAll(moving, t => t.position);
        int phase = lights.stepNum;
        Host.Run(600, "Accelerate (Keyboard)");
        Assert.Equal(before, Array.ConvertAll(moving, t => t.position));
        Assert.Equal(phase, lights.stepNum);
        // The farewell's poll waits as well and plays only after resuming.
        Assert.NotEqual(TutorMessage.MSGN_PARKPLATZ, tutor.GetCurrentMessage());
        game.ResumeGame();
        Host.Run(300, "Accelerate (Keyboard)");
        for (int i = 0; i < moving.Length; i++)
        {
            Assert.NotEqual(before[i], moving[i].position);
        }
        Assert.NotEqual(phase, lights.stepNum);
        Assert.Equal(TutorMessage.MSGN_PARKPLATZ, tutor.GetCurrentMessage());
        Assert.Empty(Host.Errors);
    }
}
