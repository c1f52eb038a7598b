/*
 * Checks the sound checker, whose arrow keys step through the tutor messages and whose up and down
 * keys replay the current one. Before each key, the tutor is made to play MSGN_E_PARK, so the
 * message asserted afterwards must come from that key. The expected order shows the stepping in
 * both directions and a wrap past NONE.
 */
using UnityEngine;
using Xunit;

public class SoundCheckerTests : Lesson
{
    [Fact]
    public void ArrowsStepThroughTheMessagesWrappingAndUpOrDownReplays()
    {
        Learner(Vector3.zero);
        Add<SoundChecker>(Object("Sound Checker"));
        Host.Run(1);
        TutorController tutor = TutorController.GetTutor();
        string[] keys = { "RightArrow", "RightArrow", "RightArrow", "LeftArrow", "LeftArrow", "UpArrow", "DownArrow" };
        TutorMessage[] played = { TutorMessage.MSGN_SIM2_TURNTOCIRCLE, TutorMessage.NONE, TutorMessage.MSGN_APPLYHANDBREAK,
            TutorMessage.NONE, TutorMessage.MSGN_SIM2_TURNTOCIRCLE, TutorMessage.MSGN_SIM2_TURNTOCIRCLE, TutorMessage.MSGN_SIM2_TURNTOCIRCLE };

        for (int i = 0; i < keys.Length; i++)
        {
            tutor.PlayMessage(TutorMessage.MSGN_E_PARK);
            Host.Run(1, keys[i]);
            // The extra frame lets the key's effect show before the check.
            Host.Run(1);
            Assert.Equal(played[i], tutor.GetCurrentMessage());
        }
        Assert.Empty(Host.Errors);
    }
}
