/*
 * A trigger that logs its score event when a collider with the configured tag enters and its
 * sequence is the active one. For the parking wait event it also starts a polling coroutine.
 * WaitForParking reads the parking score list every 5 seconds and plays a hint for the first
 * missing step when nothing has changed. It finishes the game once every step is scored.
 * waitingForParking holds the running coroutine so a second entry does not start another poll.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventSensorController : MonoBehaviour {
  [SerializeField]
  private ScoreEventSequenceType eventSequenceType;
  [SerializeField]
  private ScoreEvent scoreEvent;
  [SerializeField]
  public string triggerEnityTag = string.Empty;
  private Coroutine waitingForParking;

  void OnTriggerEnter(Collider other) {
    if (other.CompareTag(triggerEnityTag)) {
      if (ScoreEventLogger.logger.currentEventSequenceType == eventSequenceType) {
        ScoreEventLogger.logger.Log(scoreEvent);
      }

      // WARN special situation in Parking sequence: one poll at a time
      if (scoreEvent == ScoreEvent.WAIT_FOR_PARKING && eventSequenceType == ScoreEventSequenceType.Parkieren && waitingForParking == null) {
        waitingForParking = StartCoroutine(WaitForParking());
      }
    }
  }

  private IEnumerator WaitForParking() {
    // Indexed like the list from GetScoreList, which has the critical-point entries removed.
    // Entries below index 6 are never read because every loop starts at firstParkingEventIdx.
    TutorMessage[] messageList = { TutorMessage.NONE, TutorMessage.NONE, TutorMessage.NONE,
      TutorMessage.NONE, TutorMessage.NONE, TutorMessage.MSGN_RIGHTBLINKEROFF,
      TutorMessage.MSGN_PARK, TutorMessage.MSGN_E_STOPENGINE, TutorMessage.MSGN_APPLYHANDBREAK };
    TutorMessage lastMessage = TutorMessage.NONE;
    int firstParkingEventIdx = 6;

    // A baseline snapshot. Later polls compare against it to see whether the player made progress
    // since the previous check.
    bool[] currentScoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Parkieren);
    yield return new WaitForSeconds(5);
    while (ScoreEventLogger.logger.currentEventSequenceType == ScoreEventSequenceType.Parkieren) {
      // Finish the game
      bool[] newScoreList = ScoreEventLogger.logger.GetScoreList(ScoreEventSequenceType.Parkieren);
      // Every entry from index 6 on is set. The parked message plays, then there is a 12-second
      // wait before FinishGame. With a list of 6 or fewer entries this check is true at once.
      if (_IsParked(firstParkingEventIdx, newScoreList)) {
        TutorController.GetTutor().PlayMessage(TutorMessage.MSGN_PARKPLATZ);
        yield return new WaitForSeconds(12);
        GameController.GetGameController().FinishGame();
        yield break;
      }

      // If none of the parking events have changed then show the message for the first missing one
      bool scoreListChanged = false;
      // Any differing parking entry counts as progress: the baseline is replaced and no hint is
      // given this round.
      for (int i=firstParkingEventIdx; i < currentScoreList.Length; i++) {
        if (currentScoreList[i] != newScoreList[i]) {
          scoreListChanged = true;
          currentScoreList = newScoreList;
          break;
        }
      }

      if (!scoreListChanged) {
        // With no progress, the hint for the first unscored step plays. lastMessage keeps the same
        // hint from repeating on consecutive polls.
        for (int i=firstParkingEventIdx; i < currentScoreList.Length; i++) {
          if (currentScoreList[i] == false) {
            if (lastMessage != messageList[i]) {
              lastMessage = messageList[i];
              TutorController.GetTutor().PlayMessage(messageList[i]);
            }
            break;
          }
        }
      }
      yield return new WaitForSeconds(5);
    }
    // Cleared once the active sequence is no longer Parkieren, so a later trigger can start a
    // fresh poll.
    waitingForParking = null;
  }

  /// <summary>
  /// ANDs every entry from the given index on. It returns true when that range is empty.
  /// </summary>
  protected bool _IsParked(int firstParkingEventIdx, bool[] scoreList) {
    bool isParked = true;
    for (int i=firstParkingEventIdx; i < scoreList.Length; i++) {
      isParked = isParked && scoreList[i];
    }
    return isParked;
  }
}
