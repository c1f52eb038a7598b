/*
 * Checks that a message sensor plays its tutor message only when the tram stands inside the
 * sensor's box as the player arrives. The tram first stands at z 60, outside the box, so the
 * player's arrival at the sensor plays nothing. The player then steps away and the tram moves to z
 * 30, so the next arrival plays the message.
 */
using UnityEngine;
using Xunit;

public class MessageSensorControllerTests : Lesson
{
    [Fact]
    public void SensorPlaysItsMessageOnlyWhileTheTramStandsInItsBox()
    {
        PlayerController player = Learner(Vector3.zero, Route());
        GameObject tram = Object("Tram", position: new Vector3(0f, 0f, 60f));
        Sensor<MessageSensorController>(new Vector3(0f, 0f, 10f), "message", TutorMessage.MSGN_SIM2_BEFORE1STSTOP, "checkForTram", true,
            "tramTransform", tram.transform, "tramPosMin", new Vector2(-5f, 20f), "tramPosMax", new Vector2(5f, 40f));
        Host.Run(1);
        TutorController tutor = TutorController.GetTutor();
        // Setting NONE clears anything played during the first frame, so the assertions below see
        // only what the sensor plays.
        tutor.PlayMessage(TutorMessage.NONE);

        player.transform.position = new Vector3(0f, 0f, 10f);
        Host.Run(1);
        // The tram at z 60 is past the box's upper value of 40, so nothing plays.
        Assert.Equal(TutorMessage.NONE, tutor.GetCurrentMessage());
        // The player leaves the sensor before the tram moves, so the next position change is a new
        // arrival at the sensor.
        player.transform.position = Vector3.zero;
        // z 30 falls between the box's second components, 20 and 40, and x 0 falls between -5 and
        // 5.
        tram.transform.position = new Vector3(0f, 0f, 30f);
        Host.Run(1);
        player.transform.position = new Vector3(0f, 0f, 10f);
        Host.Run(1);
        Assert.Equal(TutorMessage.MSGN_SIM2_BEFORE1STSTOP, tutor.GetCurrentMessage());
        Assert.Empty(Host.Errors);
    }
}
