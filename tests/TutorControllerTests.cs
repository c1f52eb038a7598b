using UnityEngine;
using Xunit;

public class TutorControllerTests : Lesson
{
    [Fact]
    public void MessagePlaysItsPartsInTurnHeldWhilePausedAndAWarningBlinksBesideIt()
    {
        // Tests the tutor. A message shows its text at once and plays its sound parts in order,
        // held while the game is paused. A red-light warning replaces the text and blinks until
        // replay or NONE clears it. The farewell message finishes the game when its last part
        // ends.
        Learner(Vector3.zero);
        AudioClip first = new AudioClip(1f), second = new AudioClip(1f);
        // The two resources are the sound parts of the message played below, in part order.
        Host.AddResource("Sounds/Tutor/German/msg03a", first);
        Host.AddResource("Sounds/Tutor/German/msg03b", second);
        Host.Run(1);
        TutorController tutor = TutorController.GetTutor();
        TutorMessagePanelController panel = tutor.messagePanel;
        GameController game = GameController.GetGameController();

        tutor.PlayMessage(TutorMessage.MSGN_SIM2_BEFORE1STCROSS);
        Assert.StartsWith("An der Ampel fahren wir", panel.messageText.text);
        Host.Run(30);
        // Audio stays silent through 120 paused frames. After resuming, the first clip is playing
        // and the second follows about 20 frames later.
        game.PauseGame();
        Host.Run(120);
        Assert.False(tutor.audioSource.isPlaying);
        game.ResumeGame();
        Host.Run(20);
        Assert.Same(first, tutor.audioSource.clip);
        Host.Run(20);
        Assert.Same(second, tutor.audioSource.clip);
        Assert.True(tutor.audioSource.isPlaying);

        tutor.PlayErrorMessage(TutorMessage.E_REDLIGHT);
        Assert.Equal("Die Ampel stand auf Rot!", panel.warningMessageText.text);
        Assert.False(panel.messageText.enabled);
        // The warning text is on at 28 frames, off at 32 and on again at 62.
        Host.Run(28);
        Assert.True(panel.warningText.enabled);
        Host.Run(4);
        Assert.False(panel.warningText.enabled);
        Host.Run(30);
        Assert.True(panel.warningText.enabled);
        // A warning does not replace the current message.
        Assert.Equal(TutorMessage.MSGN_SIM2_BEFORE1STCROSS, tutor.GetCurrentMessage());

        tutor.ReplayCurrentMessage();
        Assert.True(panel.messageText.enabled);
        Assert.False(panel.warningMessageText.enabled);
        tutor.PlayMessage(TutorMessage.NONE);
        Assert.False(((Behaviour)Get(panel, "backgroundImage")).enabled);
        Assert.False(panel.messageText.enabled);

        tutor.PlayErrorMessage(TutorMessage.E_REDLIGHT);
        // NONE after a warning stops the blinking, so the warning stays off.
        tutor.PlayMessage(TutorMessage.NONE);
        Host.Run(40);
        Assert.False(panel.warningText.enabled);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void FarewellFinishesTheGameWhenItsLastPartEnds()
    {
        Learner(Vector3.zero, Route());
        ScorePanelController scores = ScorePanel();
        Host.AddResource("Sounds/Tutor/German/msg26", new AudioClip(1f));
        Host.Run(1);

        TutorController.GetTutor().PlayMessage(TutorMessage.MSGN_PARKPLATZ);
        Host.Run(50);
        // The weiter button is still shown 50 frames into the 1 s farewell clip. Once the clip
        // ends, it is hidden and the score UI is active.
        GameObject weiter = (GameObject)Get(scores, "weiterButton");
        Assert.True(weiter.activeSelf);
        Host.Run(20);
        Assert.False(weiter.activeSelf);
        Assert.True(scores.transform.Find("UI").gameObject.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void MessageStartedWhilePausedWaitsForTheGame()
    {
        Learner(Vector3.zero);
        AudioClip first = new AudioClip(1f);
        Host.AddResource("Sounds/Tutor/German/msg06a", first);
        Host.Run(1);
        TutorController tutor = TutorController.GetTutor();

        // The message is requested while paused and plays its first part only after the game
        // resumes.
        GameController.GetGameController().PauseGame();
        Host.Run(1);
        tutor.PlayMessage(TutorMessage.MSGN_SIM2_AFTER1STSTOP);
        Host.Run(120);
        GameController.GetGameController().ResumeGame();
        Host.Run(50);
        Assert.Same(first, tutor.audioSource.clip);
        Assert.True(tutor.audioSource.isPlaying);
        Assert.Empty(Host.Errors);
    }
}
