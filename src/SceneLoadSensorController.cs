using UnityEngine;

public class SceneLoadSensorController : MonoBehaviour {
    [SerializeField]
    protected bool debug = false;
    [SerializeField]
    protected bool forceToStop = false;
    [SerializeField]
    protected GameController gameController;
    [SerializeField]
    protected SceneLoadPlace loadScenePlace = SceneLoadPlace.NONE;
    [SerializeField]
    protected SceneLoadPlace unloadScenePlace = SceneLoadPlace.NONE;

  // Start is called before the first frame update
  void Start() {

  }

  // Update is called once per frame
  void Update() {

  }

  /// <summary>
  /// Loading runs before unloading, so one sensor can swap areas.
  /// </summary>
  void OnTriggerEnter(Collider other) {
    if (other.CompareTag("Player")) {
      // load scene
      if (loadScenePlace != SceneLoadPlace.NONE) {
        gameController.LoadScene(loadScenePlace, forceToStop);
      }

      // unload scene
      if (unloadScenePlace != SceneLoadPlace.NONE) {
        gameController.UnloadScene(unloadScenePlace);
      }
    }
  }
}
