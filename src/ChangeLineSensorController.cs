using UnityEngine;

/// <summary>
/// Only holds lane change data for other scripts; the marker mesh is hidden at start.
/// </summary>
public class ChangeLineSensorController : MonoBehaviour {
  public bool isObligatory = false;
  public float angle = 0.0f;
  public Direction direction = Direction.FORWARD;

  public float roadWidth = 1.8f;

  // Start is called before the first frame update
  void Start() {
    Renderer renderer = GetComponent<Renderer>();
    renderer.enabled = false;
  }
}
