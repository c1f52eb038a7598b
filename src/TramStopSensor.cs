/*
 * Exposes the serialized 2D stop point through the read-only StopPoint property.
 */
using UnityEngine;

public class TramStopSensor : MonoBehaviour {
  [SerializeField]
  protected Vector2 stopPoint;

  public Vector2 StopPoint {
    get {
      return stopPoint;
    }
  }
}
