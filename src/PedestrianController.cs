/*
 * Walks a navigation agent around its waypoints in a loop, and does nothing while the game is
 * paused. Trigger enter and exit track the traffic light the pedestrian is standing in. Each frame
 * first picks the idle or walk animation from the agent's speed, then Walk sets that speed and the
 * next destination.
 */
using UnityEngine;

public class PedestrianController : MonoBehaviour
{
	public Transform[] wayPoints;
	protected Animation anim;
	protected UnityEngine.AI.NavMeshAgent nav;
	protected GameController gameController;
	protected PedestrianTrafficLightController trafficLight;

	public float walkingSpeed = 2.0f;

	/// <summary>
	/// Stays -1 when no waypoints exist, so Walk holds the agent at zero speed.
	/// </summary>
	protected int wayPointIdx = -1;


	// Use this for initialization
	void Start ()
	{
		anim = GetComponent<Animation>();
		nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();

		if (wayPoints.Length > 0) {
			wayPointIdx = 0;
			nav.destination = wayPoints[0].position;
		}
	}

	void OnTriggerEnter(Collider other) {
		if (other.CompareTag("TrafficLight")) {
			trafficLight = other.GetComponent<PedestrianTrafficLightController>();
		}
	}

	void OnTriggerExit(Collider other) {
		if (other.CompareTag("TrafficLight")) {
			trafficLight = null;
		}
	}

	protected bool CheckTrafficLight() {
		if (trafficLight == null) {
			return true;
		}
		// A light only halts the pedestrian if it guards the waypoint currently targeted.
		if (trafficLight.wayPoint != wayPoints[wayPointIdx]) {
			return true;
		}
		if (trafficLight.GetCurrentColor() == TLColor.GREEN) {
			return true;
		}
		return false;
	}

	private void SetupAnimation() {
		if (nav.speed < 0.1f) {
			anim.CrossFade("idle");
		} else {
			anim.CrossFade("walk");
		}
	}

	private void Walk() {
		if (wayPointIdx >= 0 && CheckTrafficLight()) {
			nav.speed = walkingSpeed;
			if (nav.remainingDistance < nav.stoppingDistance) {
				// Wraps to the first waypoint: with three waypoints, index 2 advances to 0.
				if (wayPointIdx == wayPoints.Length - 1) {
					wayPointIdx = 0;
				} else {
					wayPointIdx ++;
				}
			}
			nav.destination = wayPoints[wayPointIdx].position;
		} else {
			nav.speed = 0.0f;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (!gameController.IsGamePaused()) {

			SetupAnimation();

			Walk();
		}
	}
}
