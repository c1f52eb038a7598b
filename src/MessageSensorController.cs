/*
 * Plays a tutor message when the player enters. When checkForTram is set, the message plays only
 * if the tram lies inside a configured rectangle.
 */
using UnityEngine;

public class MessageSensorController : MonoBehaviour {
  [SerializeField]
  protected TutorMessage message;
  [SerializeField]
  protected bool checkForTram;
  [SerializeField]
  protected Transform tramTransform;
  [SerializeField]
  protected Vector2 tramPosMax;
  [SerializeField]
  protected Vector2 tramPosMin;

  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Player")) {
      if (!(checkForTram && !IsTramVisible())) {
        TutorController.GetTutor().PlayMessage(message);
      }
    }
  }

  /// <summary>
  /// The rectangle lies on the XZ plane, with each Vector2 .y compared with world z and all bounds
  /// inclusive. Example: min (0,0), max (10,5), tram at x 3, z 6 gives z above 5, so false.
  /// </summary>
  protected bool IsTramVisible() {
    Vector3 tramPos = tramTransform.position;
    return tramPosMin.x <= tramPos.x && tramPos.x <= tramPosMax.x &&
      tramPosMin.y <= tramPos.z && tramPos.z <= tramPosMax.y;
  }

}
