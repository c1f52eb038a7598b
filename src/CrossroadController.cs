/*
 * Base crossroad handler with overridable hooks for a car entering, leaving or stopping. Here only
 * enter and leave are logged, and stop does nothing.
 */
using UnityEngine;

public class CrossroadController : MonoBehaviour {
  public bool debug = false;

  public virtual void OnCarEnter(Car car) {
    Debug.Log("CrossroadController.OnCarEnter(" + car + ")");
  }

  public virtual void OnCarLeft(Car car) {
    Debug.Log("CrossroadController.OnCarLeft(" + car + ")");
  }

  public virtual void OnCarStop(Car car) {

  }


}
