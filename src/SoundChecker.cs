/*
 * Steps through every TutorMessage value with the arrow keys and plays the selected one through
 * the tutor. Left and right move back and forward, wrapping at the ends, and up or down replays
 * the current message.
 */
using UnityEngine;

public class SoundChecker : MonoBehaviour
{
    private TutorMessage[] messageList = (TutorMessage[])System.Enum.GetValues(typeof(TutorMessage));
    /// <summary>
    /// Used as an array index without a check, so TutorMessage must have more than 25 values.
    /// </summary>
    private int currentMessageIndex = 25;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            // Wraps backward: from index 0 it jumps to the last message.
            currentMessageIndex = currentMessageIndex == 0 ? messageList.Length - 1 : currentMessageIndex - 1;
            TutorController.GetTutor().PlayMessage(messageList[currentMessageIndex]);
        }
        else if(Input.GetKeyDown(KeyCode.RightArrow)){
            currentMessageIndex = currentMessageIndex == messageList.Length -1 ? 0 : currentMessageIndex + 1;
            TutorController.GetTutor().PlayMessage(messageList[currentMessageIndex]);
        }
        else if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow))
        {
            TutorController.GetTutor().PlayMessage(messageList[currentMessageIndex]);
        }
    }
}
