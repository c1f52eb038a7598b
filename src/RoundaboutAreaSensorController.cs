/*
 * Tracks the cars and the player inside one roundabout area and reports each entry and exit, with
 * its index, to RoundaboutCrossroadController. The controller calls IsEmpty to decide whether a
 * waiting car may move.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundaboutAreaSensorController : MonoBehaviour {
  [SerializeField]
  protected bool debug;
  [SerializeField]
  protected RoundaboutCrossroadController crossroadController;
  [SerializeField]
  protected int index;

  protected List<Car> carList;

  public bool IsEmpty() {
    return carList.Count == 0;
  }

  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Car") || other.CompareTag("Player")) {
      Car car = other.GetComponent<Car>();
      // The car is added before the controller is notified, and on exit removed before it is
      // notified. This lets OnCarAreaExit see the updated occupancy through IsEmpty.
      carList.Add(car);

      // Notify Controller
      crossroadController.OnCarAreaEnter(index, car);

      if (debug) {
        Debug.Log(name + ".OnTriggerEnter(" + car.GetName() + ")");
      }
    }
  }

  void OnTriggerExit(Collider other) {
    if (other.CompareTag("Car") || other.CompareTag("Player")) {
      Car car = other.GetComponent<Car>();
      carList.Remove(car);

      // Notify controller
      crossroadController.OnCarAreaExit(index, car);

      if (debug) {
        Debug.Log(name + ".OnTriggerExit(" + car.GetName() + ")");
      }
    }
  }

  // Start is called before the first frame update
  void Start() {
    // Created in Start, so IsEmpty and the trigger handlers need Start to have run.
    carList = new List<Car>();
  }

  // Update is called once per frame
  void Update() {

  }
}
