using UnityEngine;

/// <summary>
/// Keeps the ordered car list for one lane approaching a crossroad.
/// </summary>
public class TCAreaSensorController : MonoBehaviour {
  public bool debug = false;
  public RoadDirection roadDirection;
  public CrossroadController crossroadController;

  protected CarList carList;
  public TCAreaSensorController adjacentTCAreaSensorController;

  // Start is called before the first frame update
  void Start() {
    carList = new CarList(roadDirection);
    carList.debug = debug;
  }

  // Update is called once per frame
  void Update() {

  }

  /// <summary>
  /// The entering collider must carry a Car component on the same object.
  /// </summary>
  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Car") || other.CompareTag("Player")) {
      Car car = other.GetComponent<Car>();

      // add car to the list of near to crossroad cars (sorted by distance to Crossroad)
      carList.AddCar(car);

      // give the car the car list of the adjacent lane
      if (adjacentTCAreaSensorController != null) {
        // Lets the car see traffic in the neighbouring lane, used for lane changes.
        car.SetAdjacentLaneCarList(adjacentTCAreaSensorController.GetCarList());
      }
    }
  }

  void OnTriggerExit(Collider other) {
    if (other.CompareTag("Car") || other.CompareTag("Player")) {
      Car car = other.GetComponent<Car>();

      // Remove from the list of near to crossroad cars
      carList.RemoveCar(car);

      // Cross road area released
      if (crossroadController != null) {
        crossroadController.OnCarLeft(car);
      }
    }
  }

  public CarList GetCarList() {
    return carList;
  }

}
