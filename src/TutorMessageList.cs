/*
 * Supplies, for each TutorMessage value, the text shown in the tutor panel and the ordered names
 * of the audio parts played for it, in the language Config reports. The static list property keeps
 * one subclass instance and builds a new one whenever Config.GetLanguage() differs from the cached
 * language. Each subclass fills two arrays indexed by the enum's integer value, and these builders
 * run inside the base constructor. TutorController reads both tables through GetTextMessage and
 * GetSoundMsgPartNameList. It loads each part from Resources under Config.GetTutorMsgPath() and
 * plays the parts in array order.
 */
using System;

public abstract class TutorMessageList
{
    /// <summary>
    /// The language the cached instance was built for, compared with Config.GetLanguage() on every
    /// read of list. Its GERMAN start value never skips the first build, because tutorMessages is
    /// null until then.
    /// </summary>
    protected static Language currentLanguage = Language.GERMAN;
    /// <summary>
    /// Size of every table: the number of TutorMessage names. Indexing by (int)msgID assumes the
    /// enum values run from 0 to count minus 1 without gaps; a member with a larger explicit value
    /// would fall outside the arrays.
    /// </summary>
    protected static int tutorMessageCnt = Enum.GetNames(typeof(TutorMessage)).Length;
    /// <summary>
    /// One shared instance for the whole program; a language change replaces it rather than editing
    /// it.
    /// </summary>
    protected static TutorMessageList tutorMessages = null;


    /// <summary>
    /// Display text per message, indexed by (int)TutorMessage.
    /// </summary>
    protected string[] tutorMessageList;
    /// <summary>
    /// Audio part names per message, indexed the same way. Each inner array gives playback order,
    /// and an empty inner array means no audio.
    /// </summary>
    protected string[][] soundMsgPartNameListList;

    // The specific tutor message lists will be built in the subclasses
    protected abstract void BuildTutorMessageList();  // essentially a bijective mapping from TutorMessage to strings
    protected abstract void BuildSoundMsgPartNameListList(); // essentially a bijective mapping from TutorMessage to array of strings

    /// <summary>
    /// Both builders run here, before any subclass constructor body, so they must not rely on state
    /// a subclass constructor would set. The shown subclass constructors are empty.
    /// </summary>
    protected TutorMessageList()
    {
        BuildTutorMessageList();
        BuildSoundMsgPartNameListList();
    }

    /// <summary>
    /// Each read consults Config.GetLanguage(), so a language change takes effect on the next read.
    /// Reads with an unchanged language return the same instance without rebuilding.
    /// </summary>
    public static TutorMessageList list
    {
        get
        {
            // A rebuild happens when there is no instance yet or the configured language differs
            // from the cached one. Example: after a GERMAN build, Config reporting ENGLISH makes
            // the next read build TutorMessageListEN and store ENGLISH.
            if (tutorMessages == null || currentLanguage != Config.GetLanguage())
            {
                currentLanguage = Config.GetLanguage();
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

    /// <summary>
    /// Returns the stored entry for msgID directly, so a slot the active subclass never assigned
    /// comes back null.
    /// </summary>
    public string GetTextMessage(TutorMessage msgID)
    {
        return tutorMessageList[(int)msgID];
    }

    /// <summary>
    /// Returns the table's own inner array, not a copy, so a caller that writes into it changes
    /// later lookups until the table is rebuilt. TutorController only reads it, starting at index
    /// 0.
    /// </summary>
    public string[] GetSoundMsgPartNameList(TutorMessage msgID)
    {
        return soundMsgPartNameListList[(int)msgID];
    }
}

// German version 
public class TutorMessageListDE : TutorMessageList
{
    /// <summary>
    /// Empty because the base constructor has already filled both tables by the time this body
    /// runs.
    /// </summary>
    public TutorMessageListDE() { }

    protected override void BuildTutorMessageList()
    {
        // A fresh array on each build. Every TutorMessage member must be assigned below, because
        // an unassigned slot stays null and is returned as null.
        tutorMessageList = new string[tutorMessageCnt];

        tutorMessageList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = "Mit der Taste 'H' die Handbremse ziehen.";
        tutorMessageList[(int)TutorMessage.MSGN_E_ACCIDENT] = "Du bist mit einem anderen Fahrzeug zusammengestossen!";
        tutorMessageList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = "Die Handbremse mit der Taste 'H' ziehen.";
        tutorMessageList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = "Geschwindigkeit zurücknehmen!";
        tutorMessageList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = "Achtung, bitte bremsen!";
        tutorMessageList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = "Bitte Kreisvortritt beachten!";
        tutorMessageList[(int)TutorMessage.MSGN_E_NOPASSAGE] = "Vorsicht, Durchfahrt nicht erlaubt!";
        // MSGN_E_PARK and MSGN_PARK share this text, as do the two STOPENGINE entries, but the
        // sound table maps each to its own clip, so they remain separate entries.
        tutorMessageList[(int)TutorMessage.MSGN_E_PARK] = "Mit Taste 'P' auf Parken stellen.";
        tutorMessageList[(int)TutorMessage.E_REDLIGHT] = "Die Ampel stand auf Rot!";
        tutorMessageList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] = "Setze den rechten Blinker zurück!";
        tutorMessageList[(int)TutorMessage.MSGN_E_SPEEDING] = "Vorsicht,bitte Geschwindigkeit anpassen!";
        tutorMessageList[(int)TutorMessage.MSGN_E_STOPENGINE] = "Den Motor mit Taste 'S' abstellen.";
        tutorMessageList[(int)TutorMessage.MSGN_PARK] = "Mit Taste 'P' auf Parken stellen.";
        tutorMessageList[(int)TutorMessage.MSGN_PARKPLATZ] = "Gratuliere, du hast dich meisterhaft geschlagen!  Wir sehen uns dann wieder bei der nächsten Simulation!";
        tutorMessageList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = "Setze den rechten Blinker zurück! (Taste 'Alt')";
        tutorMessageList[(int)TutorMessage.MSGN_STOPENGINE] = "Den Motor mit Taste 'S' abstellen.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] = "So, jetzt kann's weitergehen. Beim der nächsten  Kreuzung links. Immer hinter der Strassenbahn her. Vortritt beachten!";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] = "Bei der nächsten Kreuzung fahren wir nach rechts.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] = "Jetzt weiter bis zur Ampel, dann rechts.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] = "An der Ampel fahren wir wieder nach rechts. Bitte vergiss  Spiegel - und Seitenblicke nicht!";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] = "Die Strassenbahn hält an. Du weisst ja, dass du hinter einer Strassenbahn immer zwei Meter Abstand halten musst - auch wenn sie hält.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] = "Bei der nächsten Kreuzung rechts. Oh, da kommt ja eine Strassenbahn.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] = "Die Strassenbahn hält nochmals an, diesmal an einer  Verkehrsinsel.Deshalb darfst du jetzt langsam vorbeifahren. Beachte den Fussgängerstreifen; die  Fussgänger haben Vortritt.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] = "Gradeaus über den Kreisverkehr. Du weisst ja, dass du  beim Rausfahren den Blinker stellen musst. Wenn du in den Kreis hineinfährst, musst du das nicht anzeigen. Auch hier den Blick in den Spiegel nicht vergessen!";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = "Gut gemacht! Jetzt stellen wir uns wieder auf den  Parkplatz.";
        // The two newline escapes leave a blank line between the sentences when the panel shows
        // this text.
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_GREETING] = "Schön dass Du wieder dabei bist. Dann kann's ja losgehen. Sicher weisst du noch, was alles zu tun ist, bevor wir fahren können. \n\nWenn du soweit bist, kannst du dich in den Verkehr einordnen.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = "Gut gemacht. Bei der nächsten Kreuzung nochmals rechts.";
        // PlayMessage hides the panel for NONE without reading this entry; filling it keeps the
        // table free of null slots.
        tutorMessageList[(int)TutorMessage.NONE] = "";
    }
    
    // Maps sound message chunks to tutor messages
    // Keys: The names of sound message chunks
    // Values: Lists of chunks of sound messages

    protected override void BuildSoundMsgPartNameListList()
    {
        // Every inner array built here has at least one part. StartPlaying loads part 0, and
        // TutorController.Update loads each next part when the previous clip stops playing.
        soundMsgPartNameListList = new string[tutorMessageCnt][];


    soundMsgPartNameListList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = new string[] { "msg23" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_ACCIDENT] = new string[] { "msg48" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = new string[] { "msg45" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = new string[] { "msg49" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = new string[] { "msg47" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = new string[] { "msg55" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_NOPASSAGE] = new string[] { "msg50" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_PARK] = new string[] { "msg43" };
    soundMsgPartNameListList[(int)TutorMessage.E_REDLIGHT] = new string[] { "msg46" };
    // MSGN_E_RIGHTBLINKEROFF and MSGN_RIGHTBLINKEROFF share one clip, so the mapping is
    // not one-to-one despite the comment above.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] = new string[] { "RIGHTBLINKEROFF" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_SPEEDING] = new string[] { "msg51" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_E_STOPENGINE] = new string[] { "msg44" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_PARK] = new string[] { "msg21" };
    // When this message's last part ends, TutorController.Update finishes the game.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_PARKPLATZ] = new string[] { "msg26" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = new string[] { "RIGHTBLINKEROFF" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_STOPENGINE] = new string[] { "msg22" };
    // Four parts play in order. Update raises currentMsgPartIdx from 0 to 3, one step each time a
    // clip stops, and ends playback once the index equals Length minus 1, which is 3.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] = new string[] { "msg06a", "msg06b", "msg06c", "msg06d" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] = new string[] { "msg08a" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] = new string[] { "msg10" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] = new string[] { "msg03a", "msg03b" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] = new string[] { "msg05a", "msg05b", "msg05c" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] = new string[] { "msg04a", "msg04b" };
    // The longest list, at five parts. When the game pauses, TutorController pauses the current
    // part and resumes it on unpause, so the sequence continues where it stopped.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] = new string[] { "msg07a", "msg07b", "msg07c", "msg07d", "msg07e" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] = new string[] { "msg09a", "msg09b", "msg09c", "msg09d" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = new string[] { "msg11a", "msg11b" };
    // Names are matched exactly as resource names under the tutor message path. A name with no
    // matching clip makes the Resources.Load result cast to AudioClip come back null.
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_GREETING] = new string[] { "msg01a", "msg01b", "msg01c", "msg02" };
    soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = new string[] { "msg08b", "msg08c" };
    soundMsgPartNameListList[(int)TutorMessage.NONE] = new string[] { "" };
    }

}

public class TutorMessageListEN : TutorMessageList
{
    /// <summary>
    /// Built the same way as the German class; only the table contents differ.
    /// </summary>
    public TutorMessageListEN() { }

    protected override void BuildTutorMessageList()
    {
        // Assigns the same TutorMessage members as the German text table, so switching to English
        // leaves no null slot for any message the German table covers.
        tutorMessageList = new string[tutorMessageCnt];

        tutorMessageList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = "Use the “H” button to apply the handbrake.";
        tutorMessageList[(int)TutorMessage.MSGN_E_ACCIDENT] = "You have collided with another vehicle!";
        tutorMessageList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = "Apply the handbrake with the “H” button.";
        tutorMessageList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = "Reduce speed!";
        tutorMessageList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = "Caution, please brake!";
        tutorMessageList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = "Please observe the roundabout!";
        tutorMessageList[(int)TutorMessage.MSGN_E_NOPASSAGE] = "Caution, entry not allowed!";
        tutorMessageList[(int)TutorMessage.MSGN_E_PARK] = "Use the “P” button to park.";

        // Line layout does not matter; only the index on the left chooses the slot, so the
        // assignments may appear in any order.
        tutorMessageList[(int)TutorMessage.E_REDLIGHT] =
            "The traffic light was red!";

        tutorMessageList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] =
            "Turn the indicator off!";

        tutorMessageList[(int)TutorMessage.MSGN_E_SPEEDING] =
            "Caution, please reduce speed!";

        tutorMessageList[(int)TutorMessage.MSGN_E_STOPENGINE] = "Turn off the motor with the “S” button.";
        tutorMessageList[(int)TutorMessage.MSGN_PARK] = "Use the “P” button to park.";

        tutorMessageList[(int)TutorMessage.MSGN_PARKPLATZ] =
           "Congratulations, you have done fantastically! We will see each other at the next simulation!";

        tutorMessageList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = "Turn off the right indicator! (“Alt” button) ";
        tutorMessageList[(int)TutorMessage.MSGN_STOPENGINE] = "Turn off the motor with the “S” button.";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] =
           "So, we can continue. Turn left at the next junction. Always stay behind the tram. Observe right of way!";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] =
            "At the next junction we will turn right. Before turning onto the tram line, look behind you.";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] =
            "Now continue to the traffic light, then right.";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] =
            "At the traffic light we will again turn right. Please do not forget to look in your mirrors and to the side!";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] =
             "The tram has stopped. You know that you must always keep two meters distance behind trams - even if it is not moving.";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] =
            "Turn right at the next junction. Oh, a tram is coming.";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] =
            "The tram is stoppin again, this time at a traffic island. Therefore you may drive slowly past. Keep an eye on the pedestrians; they have priority.";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] =
            "Continue straight over the roundabout. You know that you must indicate before exiting. You do not need to indicate to join a roundabout. Do not forget to use your mirrors here either!";

        tutorMessageList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] =
           "Well done! Now we will go back to the car park.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_GREETING] =
            "Thanks for coming back. Let’s get going. I am sure that you know what needs to be done before we can set off. If you are ready, you can join the traffic.";
        tutorMessageList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = "Well done. Turn right at the next junction.";
        tutorMessageList[(int)TutorMessage.NONE] = "";
    }

    protected override void BuildSoundMsgPartNameListList()
    {
        // English has no recordings. Every message except NONE maps to an empty array, so
        // its text is shown silently.
        soundMsgPartNameListList = new string[tutorMessageCnt][];

        // An empty array makes StartPlaying return before it loads or starts anything, so
        // Resources is never queried for English messages.
        soundMsgPartNameListList[(int)TutorMessage.MSGN_APPLYHANDBREAK] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_ACCIDENT] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_APPLYHANDBREAK] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_CURVESPEEDING] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_KILLPEDESTRIAN] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_KREISVORTRITT] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_NOPASSAGE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_PARK] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.E_REDLIGHT] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_RIGHTBLINKEROFF] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_SPEEDING] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_E_STOPENGINE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_PARK] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_PARKPLATZ] = new string[0];

        soundMsgPartNameListList[(int)TutorMessage.MSGN_RIGHTBLINKEROFF] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_STOPENGINE] = new string[0];

        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTER1STSTOP] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTER2NDSTOP] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_AFTERCIRCLE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE1STCROSS] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE1STSTOP] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDCROSS] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORE2NDSTOP] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFORECIRCLE] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_BEFOREPARKING] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_GREETING] = new string[0];
        soundMsgPartNameListList[(int)TutorMessage.MSGN_SIM2_TURNTOCIRCLE] = new string[0];
        // Kept as one empty-named part, the same as the German table, so StartPlaying treats
        // NONE the same in both languages.
        soundMsgPartNameListList[(int)TutorMessage.NONE] = new string[] { "" };
    }
}
