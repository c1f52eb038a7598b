/*
 * An asset describing one scoring sequence. ScoreEventLogger reads its event array and both
 * message arrays by the same index.
 */
using System;
using UnityEngine;

[CreateAssetMenu(menuName = "Driver 3D/Scriptable Object/Score Event Sequence")]
public class ScoreEventSequence : ScriptableObject {
  public ScoreEventSequenceType type;
  public ScoreEvent[] eventSequence;
  public TutorMessage[] missedEventMessageList;
  public TutorMessage[] onEventMessageList;
}
