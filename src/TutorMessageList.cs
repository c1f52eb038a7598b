using System;

/// <summary>
/// Per-language tables indexed by the TutorMessage enum value. A subclass fills both arrays in its
/// Build methods.
/// </summary>
public abstract class TutorMessageList
{
    protected static Language currentLanguage = Language.GERMAN;
    /// <summary>
    /// Array size comes from the number of enum names. This only works if TutorMessage values run
    /// from 0 to count-1 with no gaps, because the tables index by (int)msgID.
    /// </summary>
    protected static int tutorMessageCnt = Enum.GetNames(typeof(TutorMessage)).Length;
    /// <summary>
    /// Built lazily by the list property and rebuilt whenever the configured language changes.
    /// </summary>
    protected static TutorMessageList tutorMessages = null;


    protected string[] tutorMessageList;
    protected string[][] soundMsgPartNameListList;

    // The specific tutor message lists will be built in the subclasses
    protected abstract void BuildTutorMessageList();  // essentially a bijective mapping from TutorMessage to strings
    protected abstract void BuildSoundMsgPartNameListList(); // essentially a bijective mapping from TutorMessage to array of strings

    /// <summary>
    /// The abstract builders run from the base constructor, before any subclass constructor body.
    /// They must only use fields declared here.
    /// </summary>
    protected TutorMessageList()
    {
        BuildTutorMessageList();
        BuildSoundMsgPartNameListList();
    }

    public static TutorMessageList list
    {
        get
        {
            // The null check forces the first build, even though currentLanguage already starts as
            // GERMAN.
            if (tutorMessages == null || currentLanguage != Config.GetLanguage())
            {
                currentLanguage = Config.GetLanguage();
                // A language with no case here leaves tutorMessages as it was, which is null on
                // the first call.
                switch (currentLanguage)
                {
                    case Language.GERMAN:
                        tutorMessages = new TutorMessageListDE();
                        break;
                    case Language.FRENCH:
                        tutorMessages = new TutorMessageListFR();
                        break;
                    case Language.ITALIAN:
                        tutorMessages = new TutorMessageListIT();
                        break;
                    case Language.ENGLISH:
                        tutorMessages = new TutorMessageListEN();
                        break;
                }
            }
            return tutorMessages;
        }
    }

    public string GetTextMessage(TutorMessage msgID)
    {
        // Returns null for any message a subclass did not assign. An enum value outside the range
        // throws IndexOutOfRangeException.
        return tutorMessageList[(int)msgID];
    }

    public string[] GetSoundMsgPartNameList(TutorMessage msgID)
    {
        // Returns null for unassigned messages. StartPlaying reads Length on the result, so every
        // message that is played needs an entry.
        return soundMsgPartNameListList[(int)msgID];
    }
}

// German version 
public class TutorMessageListDE : TutorMessageList
{
    public TutorMessageListDE() { }

    protected override void BuildTutorMessageList()
    {
        // Every enum value used with this language must be assigned below, or GetTextMessage
        // returns null.
        tutorMessageList = new string[tutorMessageCnt];

        tutorMessageList[(int)TutorMessage.MSG0_HANDBRAKE] = "Mit der Taste 'H' die Handbremse ziehen.";
        tutorMessageList[(int)TutorMessage.MSG8_CAR_CRASH] = "Du bist mit einem anderen Fahrzeug zusammengestossen!";
        tutorMessageList[(int)TutorMessage.MSG9_CAR_CRASH] = "Die Handbremse mit der Taste 'H' ziehen.";
        tutorMessageList[(int)TutorMessage.MSG27_SLOW_SPEED] = "Geschwindigkeit zurücknehmen!";
        tutorMessageList[(int)TutorMessage.MSG12_BRAKE] = "Achtung, bitte bremsen!";
        tutorMessageList[(int)TutorMessage.MSG21WARN_CIRCLE_PRIORITY] = "Bitte Kreisvortritt beachten!";
        tutorMessageList[(int)TutorMessage.MSG22WARN_ENTRY_BLOCKED] = "Vorsicht, Durchfahrt nicht erlaubt!";
        tutorMessageList[(int)TutorMessage.MSG28_PARKBRAKE] = "Mit Taste 'P' auf Parken stellen.";
        tutorMessageList[(int)TutorMessage.MSG29_ZEBRASWITCH] = "Die Ampel stand auf Rot!";
        tutorMessageList[(int)TutorMessage.MSG30_CLOSE_RIGHT_INDICATOR] = "Setze den rechten Blinker zurück!";
        tutorMessageList[(int)TutorMessage.MSG31_BRAKE] = "Vorsicht,bitte Geschwindigkeit anpassen!";
        tutorMessageList[(int)TutorMessage.MSGT0_MOTOR_OFF] = "Den Motor mit Taste 'S' abstellen.";
        tutorMessageList[(int)TutorMessage.MSGT2_LAST_BRAKE] = "Mit Taste 'P' auf Parken stellen.";
        tutorMessageList[(int)TutorMessage.MSGT4_WELLDONE] = "Gratuliere, du hast dich meisterhaft geschlagen!  Wir sehen uns dann wieder bei der nächsten Simulation!";
        tutorMessageList[(int)TutorMessage.MSG5_RESET_RIGHT_INDICATOR] = "Setze den rechten Blinker zurück! (Taste 'Alt')";
        tutorMessageList[(int)TutorMessage.MSGT8_MOTOR_OFF] = "Den Motor mit Taste 'S' abstellen.";
        tutorMessageList[(int)TutorMessage.MSG13_START] = "So, jetzt kann's weitergehen. Beim der nächsten  Kreuzung links. Immer hinter der Strassenbahn her. Vortritt beachten!";
        tutorMessageList[(int)TutorMessage.MSG16_START] = "Bei der nächsten Kreuzung fahren wir nach rechts.";
        tutorMessageList[(int)TutorMessage.MSG17_START] = "Jetzt weiter bis zur Ampel, dann rechts.";
        tutorMessageList[(int)TutorMessage.MSGT1_LIGHT_STOP] = "An der Ampel fahren wir wieder nach rechts. Bitte vergiss  Spiegel - und Seitenblicke nicht!";
        tutorMessageList[(int)TutorMessage.MSG18_TRAM_STOP] = "Die Strassenbahn hält an. Du weisst ja, dass du hinter einer Strassenbahn immer zwei Meter Abstand halten musst - auch wenn sie hält.";
        tutorMessageList[(int)TutorMessage.MSG19_START] = "Bei der nächsten Kreuzung rechts. Oh, da kommt ja eine Strassenbahn.";
        tutorMessageList[(int)TutorMessage.MSG20_START] = "Die Strassenbahn hält nochmals an, diesmal an einer  Verkehrsinsel.Deshalb darfst du jetzt langsam vorbeifahren. Beachte den Fussgängerstreifen; die  Fussgänger haben Vortritt.";
        tutorMessageList[(int)TutorMessage.MSG18_ROUNDABOUT] = "Gradeaus über den Kreisverkehr. Du weisst ja, dass du  beim Rausfahren den Blinker stellen musst. Wenn du in den Kreis hineinfährst, musst du das nicht anzeigen. Auch hier den Blick in den Spiegel nicht vergessen!";
        tutorMessageList[(int)TutorMessage.MSG21_START] = "Gut gemacht! Jetzt stellen wir uns wieder auf den  Parkplatz.";
        tutorMessageList[(int)TutorMessage.MSGN_PARKPLATZ] = "Schön dass Du wieder dabei bist. Dann kann's ja losgehen. Sicher weisst du noch, was alles zu tun ist, bevor wir fahren können. \n\nWenn du soweit bist, kannst du dich in den Verkehr einordnen.";
        tutorMessageList[(int)TutorMessage.MSGN_DARIO_V1] = "Gut gemacht. Bei der nächsten Kreuzung nochmals rechts.";
        tutorMessageList[(int)TutorMessage.MSGN_EMPTY] = "";
    }
    
    // Maps sound message chunks to tutor messages
    // Keys: The names of sound message chunks
    // Values: Lists of chunks of sound messages

    protected override void BuildSoundMsgPartNameListList()
    {
        // Each entry lists the resource names that Update plays in array order. The names are
        // appended to Config.GetTutorMsgPath().
        soundMsgPartNameListList = new string[tutorMessageCnt][];


    soundMsgPartNameListList[(int)TutorMessage.MSG0_HANDBRAKE] = new string[] { "msg23" };
    soundMsgPartNameListList[(int)TutorMessage.MSG8_CAR_CRASH] = new string[] { "msg48" };
    soundMsgPartNameListList[(int)TutorMessage.MSG9_CAR_CRASH] = new string[] { "msg45" };
    soundMsgPartNameListList[(int)TutorMessage.MSG27_SLOW_SPEED] = new string[] { "msg49" };
    soundMsgPartNameListList[(int)TutorMessage.MSG12_BRAKE] = new string[] { "msg47" };
    soundMsgPartNameListList[(int)TutorMessage.MSG21WARN_CIRCLE_PRIORITY] = new string[] { "msg55" };
    soundMsgPartNameListList[(int)TutorMessage.MSG22WARN_ENTRY_BLOCKED] = new string[] { "msg50" };
    soundMsgPartNameListList[(int)TutorMessage.MSG28_PARKBRAKE] = new string[] { "msg43" };
    soundMsgPartNameListList[(int)TutorMessage.MSG29_ZEBRASWITCH] = new string[] { "msg46" };
    // MSG30_CLOSE_RIGHT_INDICATOR and MSG5_RESET_RIGHT_INDICATOR share one clip, so the mapping is
    // not one-to-one despite the comment above.
    soundMsgPartNameListList[(int)TutorMessage.MSG30_CLOSE_RIGHT_INDICATOR] = new string[] { "RIGHTBLINKEROFF" };
    soundMsgPartNameListList[(int)TutorMessage.MSG31_BRAKE] = new string[] { "msg51" };
    soundMsgPartNameListList[(int)TutorMessage.MSGT0_MOTOR_OFF] = new string[] { "msg44" };
    soundMsgPartNameListList[(int)TutorMessage.MSGT2_LAST_BRAKE] = new string[] { "msg21" };
    soundMsgPartNameListList[(int)TutorMessage.MSGT4_WELLDONE] = new string[] { "msg26" };
    soundMsgPartNameListList[(int)TutorMessage.MSG5_RESET_RIGHT_INDICATOR] = new string[] { "RIGHTBLINKEROFF" };
    soundMsgPartNameListList[(int)TutorMessage.MSGT8_MOTOR_OFF] = new string[] { "msg22" };
    // Four parts play in sequence. Update loads the next one each time the previous one stops.
    soundMsgPartNameListList[(int)TutorMessage.MSG13_START] = new string[] { "msg06a", "msg06b", "msg06c", "msg06d" };
    soundMsgPartNameListList[(int)TutorMessage.MSG16_START] = new string[] { "msg08a" };
    soundMsgPartNameListList[(int)TutorMessage.MSG17_START] = new string[] { "msg10" };
    soundMsgPartNameListList[(int)TutorMessage.MSGT1_LIGHT_STOP] = new string[] { "msg03a", "msg03b" };
    soundMsgPartNameListList[(int)TutorMessage.MSG18_TRAM_STOP] = new string[] { "msg05a", "msg05b", "msg05c" };
    soundMsgPartNameListList[(int)TutorMessage.MSG19_START] = new string[] { "msg04a", "msg04b" };
    soundMsgPartNameListList[(int)TutorMessage.MSG20_START] = new string[] { "msg07a", "msg07b", "msg07c", "msg07d", "msg07e" };
    soundMsgPartNameListList[(int)TutorMessage.MSG18_ROUNDABOUT] = new string[] { "msg09a", "msg09b", "msg09c", "msg09d" };
    soundMsgPartNameListList[(int)TutorMessage.MSG21_START] = new string[] { "msg11a", "msg11b" };
    // This is the message whose final part, "msg02", triggers FinishGame in
    // TutorController.Update.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_PARKPLATZ] = new string[] { "msg01a", "msg01b", "msg01c", "msg02" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_DARIO_V1] = new string[] { "msg08b", "msg08c" };
    // One part with an empty name, so StartPlaying does not return early. It loads the resource at
    // the bare tutor message path.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_EMPTY] = new string[] { "" };
    }

}

public class TutorMessageListEN : TutorMessageList
{
    public TutorMessageListEN() { }

    protected override void BuildTutorMessageList()
    {
        tutorMessageList = new string[tutorMessageCnt];

        // Every enum value used with English must be assigned below, or GetTextMessage returns
        // null.
        tutorMessageList[(int)TutorMessage.MSG0_HANDBRAKE] = "Use the “H” button to apply the handbrake.";
        tutorMessageList[(int)TutorMessage.MSG8_CAR_CRASH] = "You have collided with another vehicle!";
        tutorMessageList[(int)TutorMessage.MSG9_CAR_CRASH] = "Apply the handbrake with the “H” button.";
        tutorMessageList[(int)TutorMessage.MSG27_SLOW_SPEED] = "Reduce speed!";
        tutorMessageList[(int)TutorMessage.MSG12_BRAKE] = "Caution, please brake!";
        tutorMessageList[(int)TutorMessage.MSG21WARN_CIRCLE_PRIORITY] = "Please observe the roundabout!";
        tutorMessageList[(int)TutorMessage.MSG22WARN_ENTRY_BLOCKED] = "Caution, entry not allowed!";
        tutorMessageList[(int)TutorMessage.MSG28_PARKBRAKE] = "Use the “P” button to park.";

        tutorMessageList[(int)TutorMessage.MSG29_ZEBRASWITCH] =
            "The traffic light was red!";

        tutorMessageList[(int)TutorMessage.MSG30_CLOSE_RIGHT_INDICATOR] =
            "Turn the indicator off!";

        tutorMessageList[(int)TutorMessage.MSG31_BRAKE] =
            "Caution, please reduce speed!";

        tutorMessageList[(int)TutorMessage.MSGT0_MOTOR_OFF] = "Turn off the motor with the “S” button.";
        tutorMessageList[(int)TutorMessage.MSGT2_LAST_BRAKE] = "Use the “P” button to park.";

        tutorMessageList[(int)TutorMessage.MSGT4_WELLDONE] =
           "Congratulations, you have done fantastically! We will see each other at the next simulation!";

        tutorMessageList[(int)TutorMessage.MSG5_RESET_RIGHT_INDICATOR] = "Turn off the right indicator! (“Alt” button) ";
        tutorMessageList[(int)TutorMessage.MSGT8_MOTOR_OFF] = "Turn off the motor with the “S” button.";

        tutorMessageList[(int)TutorMessage.MSG13_START] =
           "So, we can continue. Turn left at the next junction. Always stay behind the tram. Observe right of way!";

        tutorMessageList[(int)TutorMessage.MSG16_START] =
            "At the next junction we will turn right. Before turning onto the tram line, look behind you.";

        tutorMessageList[(int)TutorMessage.MSG17_START] =
            "Now continue to the traffic light, then right.";

        tutorMessageList[(int)TutorMessage.MSGT1_LIGHT_STOP] =
            "At the traffic light we will again turn right. Please do not forget to look in your mirrors and to the side!";

        tutorMessageList[(int)TutorMessage.MSG18_TRAM_STOP] =
             "The tram has stopped. You know that you must always keep two meters distance behind trams - even if it is not moving.";

        tutorMessageList[(int)TutorMessage.MSG19_START] =
            "Turn right at the next junction. Oh, a tram is coming.";

        tutorMessageList[(int)TutorMessage.MSG20_START] =
            "The tram is stoppin again, this time at a traffic island. Therefore you may drive slowly past. Keep an eye on the pedestrians; they have priority.";

        tutorMessageList[(int)TutorMessage.MSG18_ROUNDABOUT] =
            "Continue straight over the roundabout. You know that you must indicate before exiting. You do not need to indicate to join a roundabout. Do not forget to use your mirrors here either!";

        tutorMessageList[(int)TutorMessage.MSG21_START] =
           "Well done! Now we will go back to the car park.";
        tutorMessageList[(int)TutorMessage.MSGN_PARKPLATZ] =
            "Thanks for coming back. Let’s get going. I am sure that you know what needs to be done before we can set off. If you are ready, you can join the traffic.";
        tutorMessageList[(int)TutorMessage.MSGN_DARIO_V1] = "Well done. Turn right at the next junction.";
        tutorMessageList[(int)TutorMessage.MSGN_EMPTY] = "";
    }

    protected override void BuildSoundMsgPartNameListList()
    {
        // English has no recordings. Every message except MSGN_EMPTY maps to an empty array, so
        // its text is shown silently.
        soundMsgPartNameListList = new string[tutorMessageCnt][];

        soundMsgPartNameListList[(int)TutorMessage.MSG0_HANDBRAKE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG8_CAR_CRASH] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG9_CAR_CRASH] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG27_SLOW_SPEED] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG12_BRAKE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG21WARN_CIRCLE_PRIORITY] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG22WARN_ENTRY_BLOCKED] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG28_PARKBRAKE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG29_ZEBRASWITCH] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG30_CLOSE_RIGHT_INDICATOR] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG31_BRAKE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGT0_MOTOR_OFF] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGT2_LAST_BRAKE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGT4_WELLDONE] = new string[0];

        soundMsgPartNameListList[(int)TutorMessage.MSG5_RESET_RIGHT_INDICATOR] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGT8_MOTOR_OFF] = new string[0];

        soundMsgPartNameListList[(int)TutorMessage.MSG13_START] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG16_START] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG17_START] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGT1_LIGHT_STOP] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG18_TRAM_STOP] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG19_START] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG20_START] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG18_ROUNDABOUT] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSG21_START] = new string[0];
        // Because this list is empty, StartPlaying never sets isPlaying for MSGN_PARKPLATZ in
        // English, so Update's FinishGame path is not reached by it.
        soundMsgPartNameListList[(int)TutorMessage.MSGN_PARKPLATZ] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_DARIO_V1] = new string[0];
        // Kept as one empty-named part, the same as the German table, so StartPlaying treats
        // MSGN_EMPTY the same in both languages.
        soundMsgPartNameListList[(int)TutorMessage.MSGN_EMPTY] = new string[] { "" };
    }
}
