/*
 * Checks how the score logger marks the steps of a sequence. An event sensor counts only after a
 * switch sensor has made its sequence the current one. A logged step can also mark an earlier
 * blinker step, show the warning set for the first step that was missed, and play the message set
 * for the step just logged. Critical points take no score slot, and they close the steps before
 * them and open those that follow.
 */
using UnityEngine;
using Xunit;

public class ScoreEventLoggerTests : Lesson
{
    [Fact]
    public void EventSensorLogsOnlyOnceASwitchSensorMadeItsSequenceCurrent()
    {
        PlayerController player = Learner(Vector3.zero, Route(Sequence(ScoreEventSequenceType.Kreuzung1, new[] { ScoreEvent.PEDESTRIAN_PASSED_BY })));
        // Both event sensors share these settings, so they differ only in where they stand
        // relative to the switch sensor.
        object[] passed = { "eventSequenceType", ScoreEventSequenceType.Kreuzung1, "scoreEvent", ScoreEvent.PEDESTRIAN_PASSED_BY, "triggerEnityTag", "Player" };
        Sensor<EventSensorController>(new Vector3(0f, 0f, 10f), passed);
        Sensor<EventSequenceSwitchSensorController>(new Vector3(0f, 0f, 20f), "eventSequenceType", ScoreEventSequenceType.Kreuzung1);
        Sensor<EventSensorController>(new Vector3(0f, 0f, 30f), passed);
        Host.Run(1);
        ScoreEventLogger logger = ScoreEventLogger.logger;

        player.transform.position = new Vector3(0f, 0f, 10f);
        Host.Run(1);
        // The first event sensor comes before the switch, so Kreuzung1 is not current yet and its
        // step stays false.
        Assert.Equal(new[] { false }, logger.GetScoreList(ScoreEventSequenceType.Kreuzung1));
        player.transform.position = new Vector3(0f, 0f, 20f);
        Host.Run(1);
        Assert.Equal(ScoreEventSequenceType.Kreuzung1, logger.currentEventSequenceType);
        player.transform.position = new Vector3(0f, 0f, 30f);
        Host.Run(1);
        // The same event sensor setup scores once Kreuzung1 is current.
        Assert.Equal(new[] { true }, logger.GetScoreList(ScoreEventSequenceType.Kreuzung1));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ScoredStepWarnsOfTheFirstMissedOnceCountsTheBlinkerAndTellsWhatComesNext()
    {
        Learner(Vector3.zero, Sequence(ScoreEventSequenceType.Start,
            new[] { ScoreEvent.SWITCH_LEFT_BLINKER_ON, ScoreEvent.START_ENGINE, ScoreEvent.RELEASE_HANDBRAKE, ScoreEvent.ACCELERATE, ScoreEvent.LOOK_AT_LEFT_MIRROR },
            new[] { TutorMessage.NONE, TutorMessage.MSGN_STOPENGINE, TutorMessage.NONE, TutorMessage.NONE, TutorMessage.NONE },
            new[] { TutorMessage.NONE, TutorMessage.NONE, TutorMessage.NONE, TutorMessage.MSGN_SIM2_AFTERCIRCLE, TutorMessage.NONE }));
        Host.Run(1);
        ScoreEventLogger logger = ScoreEventLogger.logger;
        TutorController tutor = TutorController.GetTutor();

        logger.currentEventSequenceType = ScoreEventSequenceType.None;
        // The blinker is switched on while no sequence is current, and Start is restored before
        // anything is logged.
        Host.Run(1, "Toggle Left Turn Signal");
        logger.currentEventSequenceType = ScoreEventSequenceType.Start;
        // The switch alone marks nothing in Start.
        Assert.Equal(new bool[5], logger.GetScoreList(ScoreEventSequenceType.Start));

        logger.Log(ScoreEvent.RELEASE_HANDBRAKE);
        // Logging the hand-brake release marks both that step and the blinker step switched on
        // earlier. START_ENGINE stays false and brings up the warning set for it, MSGN_STOPENGINE.
        Assert.Equal(new[] { true, false, true, false, false }, logger.GetScoreList(ScoreEventSequenceType.Start));
        Assert.Equal("Den Motor mit Taste 'S' abstellen.", tutor.messagePanel.warningMessageText.text);
        Assert.True(tutor.messagePanel.warningMessageText.enabled);

        logger.Log(ScoreEvent.ACCELERATE);
        // The message played is the one listed for the step just logged, ACCELERATE.
        Assert.Equal(TutorMessage.MSGN_SIM2_AFTERCIRCLE, tutor.GetCurrentMessage());
        Assert.Equal(new[] { true, false, true, true, false }, logger.GetScoreList(ScoreEventSequenceType.Start));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StepCountsOnlyInTheWindowTheCriticalPointLeavesOpen()
    {
        Learner(Vector3.zero, Sequence(ScoreEventSequenceType.Start,
            new[] { ScoreEvent.START_ENGINE, ScoreEvent.PASS_BY_CRITICAL_POINT, ScoreEvent.ACCELERATE, ScoreEvent.PASS_BY_CRITICAL_POINT, ScoreEvent.PRESS_BRAKE }, null,
            new[] { TutorMessage.NONE, TutorMessage.MSGN_SIM2_AFTERCIRCLE, TutorMessage.NONE, TutorMessage.NONE, TutorMessage.NONE }));
        Host.Run(1);
        ScoreEventLogger logger = ScoreEventLogger.logger;

        logger.Log(ScoreEvent.ACCELERATE);
        // Five steps give only three slots, because neither critical point gets one. ACCELERATE is
        // not counted before the first critical point has been passed.
        Assert.Equal(new[] { false, false, false }, logger.GetScoreList(ScoreEventSequenceType.Start));
        logger.Log(ScoreEvent.PASS_BY_CRITICAL_POINT);
        Assert.Equal(TutorMessage.MSGN_SIM2_AFTERCIRCLE, TutorController.GetTutor().GetCurrentMessage());
        logger.Log(ScoreEvent.START_ENGINE);
        logger.Log(ScoreEvent.ACCELERATE);
        // After the first critical point, START_ENGINE no longer counts because it came before
        // that point. ACCELERATE fills the second slot.
        Assert.Equal(new[] { false, true, false }, logger.GetScoreList(ScoreEventSequenceType.Start));
        Assert.Empty(Host.Errors);
    }
}
