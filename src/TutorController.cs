using UnityEngine;

// This class controls what the tutor does and says
public class TutorController : MonoBehaviour
{
    /// <summary>
    /// Plays the audio parts of one message in sequence. Starting a new message replaces the
    /// remaining parts of the current one.
    /// </summary>
    public AudioSource audioSource;
    // We put this AudioSoure here instead of the TutorMessagesPanelController so that
    // groups of audio chunks constructing tutor's messages play sequentially
    public TutorMessagePanelController messagePanel;
    /// <summary>
    /// Mirrors the game's pause state, so Pause and UnPause are each called only once per change.
    /// </summary>
    protected bool isPaused = false;

    // For playing sequentially parts of the tutor's messages
    protected bool isPlaying = false;
    protected int currentMsgPartIdx;
    protected string[] msgPartNameList;

    // For being able to replay the tutor's current message
    protected TutorMessage currentMessage;

    protected GameController gameController;

    /// <summary>
    /// Set in Start. GetTutor returns null before any TutorController has started.
    /// </summary>
    protected static TutorController tutor;


    // Start is called before the first frame update
    void Start()
    {
        tutor = this;
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        // CheckCommandLineArgs runs after the GameController lookup above, as the following
        // comment requires.
        GameController.CheckCommandLineArgs(); // after we are sure that GameController is created
    }


    // Update is called once per frame
    void Update()
    {
       
        if (gameController.IsGamePaused()) 
        {
            if (!isPaused) // Needed to trigger pauses only the first after isPaused becomes false
            {
                isPaused = true;
                audioSource.Pause();
            }
        }
        else
        {
            if (isPaused)
            {
                isPaused = false;
                audioSource.UnPause();
            }

            // A part is considered done when the source stops playing while the game is not
            // paused. Pausing is therefore never mistaken for the end of a part.
            if (isPlaying && !audioSource.isPlaying)
            {
              
                // With four parts, indices 0 to 3 are played. The else branch runs when index 3
                // has finished.
                if (currentMsgPartIdx < msgPartNameList.Length - 1)
                {
                    currentMsgPartIdx++;
                    audioSource.clip = Resources.Load(Config.GetTutorMsgPath() + msgPartNameList[currentMsgPartIdx]) as AudioClip;
                    audioSource.Play();
                }

                else
                {
                    isPlaying = false;
                    if (currentMessage == TutorMessage.MSGN_PARKPLATZ)
                    {
                        // This checks currentMessage, which PlayErrorMessage leaves unchanged. So
                        // an error message that ends while MSGN_PARKPLATZ is current also reaches
                        // this call.
                        gameController.FinishGame();
                    }
                }
            }
        }

    }

 


    public TutorMessage GetCurrentMessage()
    {
        return currentMessage;
   }  

    public static TutorController GetTutor()
    {
            return tutor;
    }


    /// <summary>
    /// Shows the text as a warning and plays its audio, but does not change currentMessage.
    /// ReplayCurrentMessage therefore repeats the last normal message.
    /// </summary>
    public void PlayErrorMessage(TutorMessage message)
    {
            messagePanel.DisplayWarningMessage(TutorMessageList.list.GetTextMessage(message));
            msgPartNameList = TutorMessageList.list.GetSoundMsgPartNameList(message);
            StartPlaying();
    }

        public void PlayMessage(TutorMessage message)
    {
            currentMessage = message;

        // NONE only hides the panel. No audio is started or stopped.
        if (message == TutorMessage.NONE)
        {
            messagePanel.Hide();
        }
        else
        {
            messagePanel.DisplayMessage(TutorMessageList.list.GetTextMessage(message));
            msgPartNameList = TutorMessageList.list.GetSoundMsgPartNameList(message);
            StartPlaying();
        }
    }

    public void ReplayCurrentMessage()
    {
        PlayMessage(currentMessage);
    }


    protected void StartPlaying()
    {
        // An empty part list, as in the English tables, shows the text with no sound. isPlaying is
        // left unchanged.
        if (msgPartNameList.Length == 0)
        {
            return;
        }

        isPlaying = true;
        currentMsgPartIdx = 0;

        audioSource.clip = Resources.Load(Config.GetTutorMsgPath() + msgPartNameList[0]) as AudioClip;
        audioSource.Play();

        // If the message starts while the game is paused, the audio is held. Update resumes it
        // when the game unpauses.
        if (gameController.IsGamePaused())
        {
            audioSource.Pause();
        }
    }

}
