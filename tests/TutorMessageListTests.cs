/*
 * For each language, checks the red-light text and the greeting's sound part count. English has
 * none and the others have four. Every message must have non-null text and a non-null part list.
 */
using System;
using Xunit;

public class TutorMessageListTests : Lesson
{
    [Fact]
    public void ListFollowsTheLanguageAndHoldsEveryMessageInEach()
    {
        // The order matches the Language values cast to int.
        string[] redLight = { "Die Ampel stand auf Rot!", "Le feu était rouge!", "Il semaforo era rosso!", "The traffic light was red!" };
        foreach (Language language in Enum.GetValues(typeof(Language)))
        {
            Config.SetLanguage(language);
            TutorMessageList list = TutorMessageList.list;
            Assert.Equal(redLight[(int)language], list.GetTextMessage(TutorMessage.E_REDLIGHT));
            Assert.Equal(language == Language.ENGLISH ? 0 : 4, list.GetSoundMsgPartNameList(TutorMessage.MSGN_SIM2_GREETING).Length);
            foreach (TutorMessage message in Enum.GetValues(typeof(TutorMessage)))
            {
                Assert.NotNull(list.GetTextMessage(message));
                Assert.NotNull(list.GetSoundMsgPartNameList(message));
            }
        }
    }
}
