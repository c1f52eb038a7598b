/*
 * Turns the wheel model about Y by the player's steering delta for each frame. The accumulated
 * angle stays within plus or minus 40 degrees, and the wheel snaps back to neutral when the delta
 * is zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class SteeringWheelController : MonoBehaviour {
  public Text infoPanel;
  public PlayerController playerController;

  protected const float MAX_Y_ROTATION = 40f;
  private float totalYRotation;

  // Start is called before the first frame update
  void Start() {

  }

  // Update is called once per frame
  void Update() {
    if (playerController.GetSteeringWheelAngleDelta() != 0) {
      // A delta that would pass the limit is dropped for that frame, not partly applied. Example:
      // total 35 and delta 10 gives 45, above 40, so nothing rotates.
      if (Mathf.Abs(totalYRotation + playerController.GetSteeringWheelAngleDelta()) <= MAX_Y_ROTATION) {
        totalYRotation += playerController.GetSteeringWheelAngleDelta();
        transform.Rotate(Vector3.up * playerController.GetSteeringWheelAngleDelta());
      }
    }
    else if (totalYRotation != 0) {
      transform.Rotate(Vector3.up * -totalYRotation);
      totalYRotation = 0;
    }
  }
}
