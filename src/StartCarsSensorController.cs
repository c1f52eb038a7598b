using UnityEngine;

public class StartCarsSensorController : MonoBehaviour {
    public CarController[] cars;
    public GameObject[] otherSensors;

  // Start is called before the first frame update
  void Start() {

  }

  /// <summary>
  /// Triggers once: linked sensors and this sensor are destroyed after starting the cars.
  /// </summary>
  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Player")) {
      foreach (CarController car in cars) {
        car.StartMoving();
      }
      foreach (GameObject sensor in otherSensors) {
        Destroy(sensor);
      }
      Destroy(gameObject);
    }
  }

  // Update is called once per frame
  void Update() {

  }
}
