using System.Collections.Generic;
using UnityEngine;

public class GameSceneManager : MonoBehaviour {

	// Associative array of each AIStateMachine in our scene that is keyed by the instance's GameObjects instance ID (which is guaranteed to be unique)
	private Dictionary<int, AIStateMachine> _stateMachines = new Dictionary<int, AIStateMachine>();

	private static GameSceneManager _instance = null;

	public static GameSceneManager instance {
		get {
			// Looked up lazily and cached. Stays null, and returns null, while no GameSceneManager
			// is in the scene.
			if(_instance == null) {
				_instance = (GameSceneManager)FindObjectOfType(typeof(GameSceneManager));
			}
			return _instance;
		}
	} // property instance

	public void RegisterAIStateMachine(int key, AIStateMachine stateMachine) {
		// The first registration for a key wins, and later calls with the same key are ignored.
		if (!_stateMachines.ContainsKey(key)) {
			_stateMachines[key] = stateMachine;
		}
	}

	public AIStateMachine GetAIStateMachine(int key) {
		// An unknown key gives null rather than throwing.
		return _stateMachines.ContainsKey(key) ? _stateMachines[key] : null;
	}

}
