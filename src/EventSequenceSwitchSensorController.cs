using UnityEngine;

public class EventSequenceSwitchSensorController : MonoBehaviour {
  [SerializeField]
  private ScoreEventSequenceType eventSequenceType;

  // Start is called before the first frame update
  void Start() {

  }

  /// <summary>
  /// The player entering switches the active sequence; later events count against it.
  /// </summary>
  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Player")) {
      ScoreEventLogger.logger.currentEventSequenceType = eventSequenceType;
    }
  }
}
