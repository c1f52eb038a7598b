/*
 * A lazily created singleton that scores events against ordered sequences loaded from
 * GameController's ScoreEventSequence assets. Each sequence type has score flags and warning flags
 * parallel to its event array. Log scores the matching event inside the window bounded by
 * PASS_BY_CRITICAL_POINT entries. It then checks earlier unscored events for a missed warning and
 * later ones for a next-step hint. Blinker events that the current blinker mode already satisfies
 * count as done. gameController must be set before the first Log, and GameController must exist
 * when logger is first read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScoreEventLogger {
  /// <summary>
  /// Assigned through the gameController property. Log dereferences it without a check.
  /// </summary>
  private GameController _gameController;
  private ScoreEventSequenceType _currentEventSequenceType = ScoreEventSequenceType.Start;
  private Dictionary<ScoreEventSequenceType, ScoreEvent[]> _scoreEventSequenceSet;
  private Dictionary<ScoreEventSequenceType, TutorMessage[]> _missedEventMessageListSet;
  private Dictionary<ScoreEventSequenceType, TutorMessage[]> _onEventMessageListSet;
  /// <summary>
  /// Per sequence, true once the event at that index has been scored.
  /// </summary>
  private Dictionary<ScoreEventSequenceType, bool[]> _scoreList;
  /// <summary>
  /// Per sequence, true once that index's missed message has played, so each missed message plays
  /// at most once.
  /// </summary>
  private Dictionary<ScoreEventSequenceType, bool[]> _warningsList;
  // Logger is singleton
   private static ScoreEventLogger _eventLogger = null;
   /// <summary>
   /// Loading comes first because _InitScoreList sizes its arrays from the loaded sequences.
   /// </summary>
   protected ScoreEventLogger() {
     _LoadScoreEveneSequenceSet();
     _InitScoreList();
   }

   public static ScoreEventLogger logger {
     get {
        if (_eventLogger == null) {
          _eventLogger = new ScoreEventLogger();
        }
        return _eventLogger;
     }
   }

   public ScoreEventSequenceType currentEventSequenceType {
     get {
       return _currentEventSequenceType;
     }
     set {
       _currentEventSequenceType = value;
     }
   }

   public GameController gameController {
     set {
        _gameController = value;
     }
   }

   // Returns a copy of the specified sequence event score list
   public bool[] GetScoreList(ScoreEventSequenceType eventSequence) {
      // Remove "pass by critical point" event (do not consider it for changing line sequence event
      List<bool> boolList = new List<bool>(_scoreList[eventSequence]);
      // Indexes are removed from the end so earlier ones stay valid. Example: events [A, CP, B,
      // CP] with flags [t, t, f, f] become [t, f]. An unloaded sequence type throws
      // KeyNotFoundException.
      ScoreEvent[] scoreEventList = _scoreEventSequenceSet[eventSequence];
      for (int i=scoreEventList.Length-1; i >= 0; i--) {
        if (scoreEventList[i] == ScoreEvent.PASS_BY_CRITICAL_POINT) {
          boolList.RemoveAt(i);
        }
      }

      return boolList.ToArray();
   }

   // initializes score list structure from GameController scriptable object definition
   private void _InitScoreList() {
     _scoreList = new Dictionary<ScoreEventSequenceType, bool[]>();
     _warningsList = new Dictionary<ScoreEventSequenceType, bool[]>();
     foreach (ScoreEventSequenceType eventSequence in System.Enum.GetValues(typeof(ScoreEventSequenceType))) {
        // Only types with a loaded sequence get arrays, so Log and GetScoreList throw for any
        // other active type.
        if (_scoreEventSequenceSet.ContainsKey(eventSequence)) {
          _scoreList[eventSequence] = new bool[_scoreEventSequenceSet[eventSequence].Length];
          _warningsList[eventSequence] = new bool[_scoreEventSequenceSet[eventSequence].Length];
       }
     }
   }

   // Loads scriptable object for score
   public void _LoadScoreEveneSequenceSet() {
      _scoreEventSequenceSet = new Dictionary<ScoreEventSequenceType, ScoreEvent[]>();
      _missedEventMessageListSet = new Dictionary<ScoreEventSequenceType, TutorMessage[]>();
      _onEventMessageListSet = new Dictionary<ScoreEventSequenceType, TutorMessage[]>();
      foreach (ScoreEventSequence scoreEventSequence in GameController.GetGameController().scoreEventSequenceList) {
        // A duplicate type overwrites the earlier asset's entries.
        _scoreEventSequenceSet[scoreEventSequence.type] = scoreEventSequence.eventSequence;
        _missedEventMessageListSet[scoreEventSequence.type] = scoreEventSequence.missedEventMessageList;
        _onEventMessageListSet[scoreEventSequence.type] = scoreEventSequence.onEventMessageList;
      }
   }

   // Log score event
   public void Log(ScoreEvent scoreEvent) {
     // None means no sequence is active, so events are ignored.
     if (_currentEventSequenceType == ScoreEventSequenceType.None) {
       return;
     }
     _gameController.OnScoreEvent(_currentEventSequenceType, scoreEvent);
     bool[] currentScoreList = _scoreList[currentEventSequenceType];
     ScoreEvent[] eventSequence = _scoreEventSequenceSet[currentEventSequenceType];
     bool[] warningsList = _warningsList[currentEventSequenceType];

     // Calculate some indexes in the event sequence
     int firstAllowedScoreEventIdx = -1;                                    //  before critical area
     int lastAllowedScoreEventIdx = currentScoreList.Length + 1;            //  after critical area
     // Each scored critical point moves the window start past it. The first unscored one ends the
     // window at its own index. Example: [A, CP, B, C, CP, D] with CP 1 scored and CP 4 unscored
     // gives 2 to 4. With no critical points, -1 and Length+1 are clamped to the whole list.
     for (int i=0; i < eventSequence.Length; i++) {
       if (eventSequence[i] == ScoreEvent.PASS_BY_CRITICAL_POINT) {
         if (currentScoreList[i] == true) {
           firstAllowedScoreEventIdx = i + 1;
         }
         if (currentScoreList[i] == false) {
           lastAllowedScoreEventIdx = i;
           break;
         }
       }
     }
     int firstCheckEventIdx = Mathf.Max(0, firstAllowedScoreEventIdx);
     int lastCheckEventIdx = Mathf.Min(currentScoreList.Length - 1, lastAllowedScoreEventIdx);

     // Check that the last missed events are complete unless the scored event is before the critical area
     for (int i=firstCheckEventIdx; i <= lastCheckEventIdx; i++) {
       // Already scored matches are passed over, so a repeated event scores its next occurrence.
       // At most one match is scored per call, because the follow-up loop moves i past
       // lastCheckEventIdx or the method returns.
       if (eventSequence[i] == scoreEvent) {
         if (currentScoreList[i] == false) {
           currentScoreList[i] = true;

           if (eventSequence[i] != ScoreEvent.PASS_BY_CRITICAL_POINT) {
             for (int j=firstCheckEventIdx; j < i; j++) {
               // An earlier event in the window that is neither scored nor warned is auto-scored
               // if the blinker state satisfies it. Otherwise its missed message plays, when not
               // NONE, and the method returns even for NONE, skipping the next-step hint.
               if (!(currentScoreList[j] || warningsList[j])) {
                 BlinkerMode blinkerMode = BlinkerIndicatorController.GetBlinkerIndicatorController().GetMode();
                 if ((eventSequence[j] == ScoreEvent.SWITCH_LEFT_BLINKER_ON && blinkerMode == BlinkerMode.LEFT) ||
                     (eventSequence[j] == ScoreEvent.SWITCH_RIGHT_BLINKER_ON && blinkerMode == BlinkerMode.RIGHT) ||
                     (eventSequence[j] == ScoreEvent.SWITCH_LEFT_BLINKER_OFF && blinkerMode != BlinkerMode.LEFT) ||
                     (eventSequence[j] == ScoreEvent.SWITCH_RIGHT_BLINKER_OFF && blinkerMode != BlinkerMode.RIGHT)) {
                   // Do not count 'missed'
                   currentScoreList[j] = true;
                 } else {
                   // Only show one message per sequence per play
                   if (_missedEventMessageListSet[_currentEventSequenceType][j] != TutorMessage.NONE) {
                     TutorController.GetTutor().PlayErrorMessage(_missedEventMessageListSet[_currentEventSequenceType][j]);
                     warningsList[j] = true;
                   }
                   return;
                 }
               }
             }
           } else {
             // PASSED BY critical point: Check preceding actions (START first alowed event until first not allowed event)
             i++;
             // After a critical point is scored, the window reopens after it and runs up to the
             // next unscored critical point. Example: scoring CP 4 in [.., CP, D, E, CP] makes it
             // 5 to 7.
             firstCheckEventIdx = i;
             lastCheckEventIdx = currentScoreList.Length - 1;
             for (int j=i; j < currentScoreList.Length; j++) {
               if (eventSequence[j] == ScoreEvent.PASS_BY_CRITICAL_POINT && currentScoreList[j] == false) {
                 lastCheckEventIdx = j;
                 break;
               }
             }
           }

           // Check posterior events, provide a message if there are missed messages
           for (; i <= lastCheckEventIdx; i++) {
             // The first unscored later event is auto-scored if the blinker state satisfies it.
             // Otherwise the on-event message at i-1, the entry before it, plays and checking
             // stops. Example: scoring index 2 with index 3 unscored plays message 2.
             if (!(currentScoreList[i])) {
               BlinkerMode blinkerMode = BlinkerIndicatorController.GetBlinkerIndicatorController().GetMode();
               if ((eventSequence[i] == ScoreEvent.SWITCH_LEFT_BLINKER_ON && blinkerMode == BlinkerMode.LEFT) ||
                   (eventSequence[i] == ScoreEvent.SWITCH_RIGHT_BLINKER_ON && blinkerMode == BlinkerMode.RIGHT) ||
                   (eventSequence[i] == ScoreEvent.SWITCH_LEFT_BLINKER_OFF && blinkerMode != BlinkerMode.LEFT) ||
                   (eventSequence[i] == ScoreEvent.SWITCH_RIGHT_BLINKER_OFF && blinkerMode != BlinkerMode.RIGHT)) {
                 // Do not count 'missed'
                 currentScoreList[i] = true;
               } else {
                 TutorController.GetTutor().PlayMessage(_onEventMessageListSet[_currentEventSequenceType][i-1]);
                 return;
               }
             }
           }
         }
       }
     }
   }

 }
