/*
 * Holds a stop point as Inspector data, with no behaviour of its own.
 */
using UnityEngine;

public class StopSignSensorController : MonoBehaviour {
  public Vector3 stopPoint;
}
