using UnityEngine;

/// <summary>
/// Approach zone sensor for one road; the index chooses the stop point direction.
/// </summary>
public class RoundaboutSensorController : MonoBehaviour {
  [SerializeField]
  protected bool debug;
  [SerializeField]
  protected RoundaboutCrossroadController crossroadController;
  [SerializeField]
  protected int index;

  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Car") || other.CompareTag("Player")) {
      Car car = other.GetComponent<Car>();
      // notify controller
      crossroadController.OnCarEnter(index, car);
    }
  }

  void OnTriggerExit(Collider other) {
    if (other.CompareTag("Car") || other.CompareTag("Player")) {
      Car car = other.GetComponent<Car>();
      // notify controller
      crossroadController.OnCarExit(index, car);
    }
  }
  // Start is called before the first frame update
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }
}
