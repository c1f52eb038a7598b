/*
 * Starts the assigned tram each time the player enters this trigger.
 */
using UnityEngine;

public class StartTramSensorController : MonoBehaviour {
  public TramController tram;

  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Player")) {
      tram.StartMoving();
    }
  }
}
