using System;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Player car. It is moved by transform.Translate with hand-integrated speed, not by physics.
/// Trigger sensors arm turns and lane changes.
/// </summary>
public class PlayerController : MonoBehaviour, TrafficLigtSwitchEventHandler, Car {
	[SerializeField]
	protected TramController tram;
	public Text infoPanel;
	public GameObject cylinder;
	public GameObject cube;
	public GameObject sphere;

	// This alpha is used to create initial change line movement (go to the left or to the right)
	protected const int CHANGE_LINE_INITIAL_ALPHA = 20;

	// Default engine force
	protected const float DEFAULT_MAX_ENGINE_FORCE = 5.0f;

	// Engine force decrement when the accelerator is released
	protected const float ENGINE_FORCE_DEC = 0.01f;

	// One step of accelerator press corresponds to that change in engine force
	protected const float ENGINE_FORCE_STEP = 0.001f;

	// Friction coefficient
	protected const float FRICTION = 0.7f;

	// Try to start turning when the car is within +-2 meters from the turn start distance
	protected const float TURN_DIST_DEVIATION = 2.0f;

	// Minimal distance between the car and a tram
	protected const float MIN_DIST_TO_TRAM = 35.0f;

	/// <summary>
	/// Assigned in Start, so it is null before then, and the last PlayerController to start wins.
	/// </summary>
	protected static PlayerController playerController;

	// An angle on which the wheels were turned
	protected float alpha;

	// Initial angle - needed to turn in clockwise or counterclockwise direction
	protected float alpha1;

	// Target angle - needed to turn in clockwise or counterclockwise direction
	protected float alpha2;

	// Angle to be turned
	protected float beta;

	// Amount of beta per iteration
	protected float deltaBeta;

	// Distance from the car to the intersection point of the current and the target directions
	protected float katet;

	// Radius of the turning circle
	protected float radius;

	// Number of iterations
	protected int stepCnt;

	// Length of path to be passed by a car
	protected float pathLen;

	// Length of the total path
	protected float totalPathLen;

	// Angle of final direction
	protected float targetAngle;

	// X coordinate of the point before a turn (needed to track turn beginning)
	protected float targetX;

	// Y coordinate of the point before a turn (needed to track turn beginning)
	protected float targetY;

	// Distance from the car to the point before a turn (needed to track turn beginning)
	protected float targetDist;

	// Auxiliary trail field counting the car's turn steps
	protected float trailY;

	protected GameController gameController;

	protected EngineMode engineMode;

	// Current engine force
	protected float currentEngineForce;

	// Current engine force upper limit, changed by accelerator and brake presses
	private float currentEngineForceLimit;

	// Whether change line parameters were calculated
	protected bool changeLineParamsCalculated = false;

	// Move phase (I, II) during change line procedure
	protected int changeLinePhase = 1;

	// Distance to be passed by the car in the current iteration of change line procedure
	protected float distance;

	// An angle of final direction after change line procedure
	protected float finalDirection;

	// Road width - used for change lane procedure calculations
	protected float roadWidth = 3.5f;

	// Flag showing whether the car must turn or not (because a player is going to turn or a turn is obligatory)
	protected bool mustTurn;


	// Whether path length was recalculated in change line procedure or not
	protected bool pathLenRecalculated;

	// Engine mode at the beginning of a turn
	protected EngineMode prevEngineMode;

	// prevTurnDist is equal to -1 until the distance to the turn point has been measured
	protected float prevTurnDist = -1.0f;

	// Maximal engine force and its value before a forced stop
	protected float maxEngineForce = DEFAULT_MAX_ENGINE_FORCE;
	protected float prevMaxEngineForce = DEFAULT_MAX_ENGINE_FORCE;

	// Needed to decide when to turn, should be compared to prevTurnDist on each Update() iteration
	protected float turnDist = -1.0f;
	protected EngineState engineState = EngineState.STOPPED;
	// Value of -1 corresponds to change line to the left, 1 - to the right
	protected float turnDirection = -1.0f;

	// A flag showing whether the car must change line or turn at the crossroad
	protected Movement movement;

	// A parameter which shows whether ChangeLine procedure 
	// is possible, obligatory and what direction has to be followed

	protected ChangeLineParameters changeLineParameters;

	protected Car frontCar;
	protected Car rearCar;

	// HandBrake state showing whether handbrake is on or off

	protected HandbrakeState handbrakeState;
	protected TurnParameters leftTurnParameters;
	protected Motion motion;

	protected float speed;
	protected float steeringWheelAngleDelta;

	protected TurnParameters rightTurnParameters;
	protected TurnParameters turnParameters;
	// Needed to track beginning of a turn
	private bool turnParamsCalculated = false;

	public int trafficLightNumber {
		get;
		set;
	}

	public Vector3 trafficLightStopPoint {
		get;
		set;
	}

	void OnTriggerEnter (Collider other)
	{
		if (other.CompareTag ("TurnSensor")) {
			TurnSensorController turnSensorController = other.GetComponent<TurnSensorController> ();
			leftTurnParameters = new TurnParameters (Direction.LEFT,
			                                         turnSensorController.leftTurnPossible,
			                                         turnSensorController.leftTurnAllowed,
			                                         turnSensorController.leftTurnImmediateStart,
			                                         turnSensorController.leftTurnUninterruptable,
			                                         turnSensorController.leftTurnAngle,
			                                         turnSensorController.leftTurnX,
			                                         turnSensorController.leftTurnY,
			                                         turnSensorController.startLeftTurnDist);
			rightTurnParameters = new TurnParameters (Direction.RIGHT,
			                                          turnSensorController.rightTurnPossible,
			                                          turnSensorController.rightTurnAllowed,
			                                          turnSensorController.rightTurnImmediateStart,
			                                          turnSensorController.rightTurnUninterruptable,
			                                          turnSensorController.rightTurnAngle,
			                                          turnSensorController.rightTurnX,
			                                          turnSensorController.rightTurnY,
			                                          turnSensorController.startRightTurnDist);
			// A new sensor cannot replace a turn in progress that is uninterruptable.
			if (movement != Movement.TURN || !turnParameters.isUninterruptable) {
				if (turnSensorController.obligatoryTurnPossible) {
					mustTurn = true;
					// Obligatory turns are always stored as Direction.LEFT and allowed. The motion
					// comes from the angle and the point.
					turnParameters = new TurnParameters (Direction.LEFT,
					                                     turnSensorController.obligatoryTurnPossible,
					                                     true,
					                                     turnSensorController.obligatoryTurnImmediateStart,
					                                     turnSensorController.obligatoryTurnUninterruptable,
					                                     turnSensorController.obligatoryTurnAngle,
					                                     turnSensorController.obligatoryTurnX,
					                                     turnSensorController.obligatoryTurnY,
					                                     turnSensorController.startObligatoryTurnDist);
					// -1 makes AutoPilot take a fresh distance reading before deciding.
					prevTurnDist = -1.0f;
				}
			}
			// Reaching a turn sensor cancels any pending lane-change option.
			changeLineParameters = new ChangeLineParameters (false, false, 0.0f, Direction.LEFT, 0.0f);
		} else if (other.CompareTag ("ChangeLineSensor")) {			
			ChangeLineSensorController changeLineSensorController = other.GetComponent<ChangeLineSensorController>();
			changeLineParameters = new ChangeLineParameters(true, 
			                                                changeLineSensorController.isObligatory, 
			                                                changeLineSensorController.angle, 
			                                                changeLineSensorController.direction,
			                                                changeLineSensorController.roadWidth
			                                                );
			// A lane sensor clears both turn options. An obligatory change starts at once, and an
			// optional one waits for the matching arrow key.
			leftTurnParameters = new TurnParameters(Direction.LEFT, false, false, false, false, 0, 0, 0, 0);
			rightTurnParameters = new TurnParameters(Direction.RIGHT, false, false, false, false, 0, 0, 0, 0);
			if (changeLineParameters.isObligatory) {
				movement = Movement.CHANGE_LINE;
			}
		} else if (other.CompareTag ("ChangeVarValueSensor")) {
			_OnChangeVarValueSensor (other.GetComponent<ChangeVarValueSensor> ());
		} else if (other.CompareTag("Car") || other.CompareTag("Pedestrian") || other.CompareTag("Tram Part")) {
			// Tram parts share the car-crash message.
			TutorMessage msg = other.CompareTag("Pedestrian") ? TutorMessage.MSGN_E_KILLPEDESTRIAN : TutorMessage.MSGN_E_ACCIDENT;
			TutorController.GetTutor().PlayMessage(msg);
			// Needed to fix bug with sudden speed increase
			speed = 0.0f;
			currentEngineForce = 0.0f;
			currentEngineForceLimit = 0.0f;
			motion = Motion.STANDING;
		}
	}
		
	void OnTriggerStay(Collider other) {
		if (other.CompareTag("Car") || other.CompareTag("Pedestrian") || other.CompareTag("Tram Part")) {
			// Needed to fix bug with sudden speed increase
			speed = 0.0f;
			currentEngineForce = 0.0f;
			currentEngineForceLimit = 0.0f;
			motion = Motion.STANDING;
		}
	}

	void Start () {
		gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
		// All options start as not possible until a sensor is reached.
		changeLineParameters = new ChangeLineParameters(false, false, 0.0f, Direction.LEFT, 0.0f);
		turnParameters = new TurnParameters(Direction.LEFT, false, false, false, false, 0, 0, 0, 0);
		leftTurnParameters = new TurnParameters(Direction.LEFT, false, false, false, false, 0, 0, 0, 0);
		rightTurnParameters = new TurnParameters(Direction.RIGHT, false, false, false, false, 0, 0, 0, 0);
		mustTurn = false;
		playerController = this;
	}

	void Update () {
		if (!gameController.IsGamePaused()) {
			// Input is read before AutoPilot, so key presses take effect in the same frame.
			HandleKeyPressEvents();
			AutoPilot();
		}
	} 
		
	protected void Accelerate() {
		// Has no effect in PARK, with the engine stopped, or with the handbrake on. While already
		// ACCELERATING, repeated calls do nothing. Each new press raises the limit by 1: limit 2
		// becomes 3, and Move ramps force toward it.
		if (engineMode != EngineMode.PARK && engineState != EngineState.STOPPED && handbrakeState != HandbrakeState.ON) {
			if (motion != Motion.ACCELERATING) {
				currentEngineForce += ENGINE_FORCE_STEP;
				currentEngineForceLimit += 1;
				motion = Motion.ACCELERATING;
				if (rearCar != null) { rearCar.OnFrontCarAccelerate(); }
			}
		}
	}
			
	protected void AutoPilot() {
		// Turn must be started in any case (it is prior to any other action) - it has to be done this two-iteration way, 
		// because straight move parameters are changing during animation
		if (mustTurn) {
			if (turnParameters.isImmediate) {
				mustTurn = false;
				turnParamsCalculated = false;
				movement = Movement.TURN;
			} else {
				// The first frame only records the distance. Later frames compare against it, so a
				// turn needs at least two frames to start.
				if (prevTurnDist != -1) {
					turnDist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(turnParameters.x, turnParameters.y));
					// A growing distance means the turn point is behind. A car that skips the
					// window this way abandons the turn.
					if (turnDist > prevTurnDist) {
						mustTurn = false;
					} else if (turnDist >= turnParameters.startTurnDist - TURN_DIST_DEVIATION && 
					           	turnDist <= turnParameters.startTurnDist + TURN_DIST_DEVIATION) {
						mustTurn = false;
						turnParamsCalculated = false;
						movement = Movement.TURN;
					} else {
						prevTurnDist = turnDist;
					}
				} else {
					prevTurnDist = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(turnParameters.x, turnParameters.y));
				}
			}
		}

		switch (movement) {
			case Movement.STRAIGHT:	
				Move();
				break;
			case Movement.TURN:
				Turn();
				break;
			case Movement.CHANGE_LINE:
				ChangeLine();
				break;
		}
	}

	// This method ensures that the car can move again after a forced stop
	public void EnableMovingAfterForcedStop() {
		// Needed to fix boundary conditions
		speed = 0.0f;
		// Restarts from rest with the cap saved by ForceStop. Another acceleration press is needed
		// to move.
		currentEngineForce = 0.0f;
		currentEngineForceLimit = 0.0f;
		maxEngineForce = prevMaxEngineForce;
		motion = Motion.STANDING;
	}

	// Used to stop a car (when a tram passes through a crossroad)
	public void ForceStop() {
		// needed to return maxEngineForce to its original value after tram gone
		prevMaxEngineForce = maxEngineForce;
		// force a car to stop
		maxEngineForce = 0.0f;
	}

	public float GetCurrentEngineForce() {
		return currentEngineForce;
	}
		
	////
	// OTHER METHODS ////
	////

	public static PlayerController GetPlayerController() {
		return playerController;
	}

	public float GetSteeringWheelAngleDelta() {
		return steeringWheelAngleDelta;
	}
			
	protected void HandleKeyPressEvents() {
		if (InputController.MustAccelerate()) {
			Accelerate();
		}

		if (InputController.MustBrake()) {
			Decelerate();
		}

		// Gears change only out of PARK. Going between DRIVE and BACKWARDS passes through PARK,
		// which drops the limit to 0 and brakes.
		if (engineMode == EngineMode.PARK) {
			if (InputController.MustSwitchEngineModeBackwards()) {
				engineMode = EngineMode.BACKWARDS;
			}
			if (InputController.MustSwitchEngineModeDrive()) {
				engineMode = EngineMode.DRIVE;
			}
		} else if (InputController.MustSwitchEngineModePark()) {
			engineMode = EngineMode.PARK;
			currentEngineForceLimit = 0.0f;
			motion = Motion.DECELERATING;
		}

		if (InputController.MustStartStopEngine()) {
			if (engineState == EngineState.STARTED) {
				engineState = EngineState.STOPPED;
				currentEngineForceLimit = 0.0f;
				motion = Motion.DECELERATING;
			} else {
				engineState = EngineState.STARTED;
			}
		}
		if (InputController.MustSwitchHandBrake()) {
			if (handbrakeState == HandbrakeState.ON) {
				handbrakeState = HandbrakeState.OFF;
			} else {
				handbrakeState = HandbrakeState.ON;
			}
		}

		// A possible lane change in the pressed direction takes precedence over a turn. Pressing
		// again for the already selected turn does nothing.
		if (InputController.MustTurnLeft()) {
			if (changeLineParameters.isPossible && changeLineParameters.direction == Direction.LEFT) {
				movement = Movement.CHANGE_LINE;
			} else if (leftTurnParameters.isPossible && !turnParameters.Equals(leftTurnParameters)) {
				mustTurn = true;
				turnParameters = leftTurnParameters;
				prevTurnDist = -1;
			}
		}
		if (InputController.MustTurnRight()) {
			if (changeLineParameters.isPossible && changeLineParameters.direction == Direction.RIGHT) {
				movement = Movement.CHANGE_LINE;
			} else if (rightTurnParameters.isPossible && !turnParameters.Equals(rightTurnParameters)) {
				mustTurn = true;
				turnParameters = rightTurnParameters;
				prevTurnDist = -1;
			}
		}
	}
		
	/// <summary>
	/// Computes the arc for a turn. (x3, y3) is where the current heading line through the car
	/// meets the target line through the turn point. Slopes in the x/z plane are tan(90 - heading).
	/// </summary>
	protected void CalcTurnParams() {
		trailY++;
		targetAngle = turnParameters.angle;
		targetX = turnParameters.x;
		targetY = turnParameters.y;
		targetDist = Vector2.Distance(new Vector2(targetX, targetY), new Vector2(transform.position.x, transform.position.z));

		alpha1 = transform.rotation.eulerAngles.y;
		// Rounding lets headings such as 89.9999 match the exact 0/90/180/270 checks below.
		alpha1 = Mathf.Round(alpha1);
		alpha2 = turnParameters.angle;
		beta = Utils.CalcAngleDiff(alpha1, alpha2);

		// Already on the target heading, so nothing further is computed.
		if (beta == 0) {
			return;
		}

		prevEngineMode = engineMode;

		float x1 = transform.position.x;
		float y1 = transform.position.z;
		float x2 = turnParameters.x;
		float y2 = turnParameters.y;

		float x3 = turnParameters.x;
		float y3 = turnParameters.y;

		float k1 = (float) Math.Tan ((90 - alpha1) * Mathf.PI / 180);
		float k2 = (float) Math.Tan ((90 - alpha2) * Mathf.PI / 180);
		float b1 = y1 - k1 * x1;
		float b2 = y2 - k2 * x2;

		//1y=0, 2y=180
		if ((alpha1 == 0) || (alpha1 == 180) || (alpha1 == 360)) {
			//3y=270, 3y=90, 3y=-90
			if ((alpha2 == 270) || (alpha2 == 90) || (alpha2 == -90)) {
				x3 = x1;
				y3 = y2;
			} else {
				x3 = x1;
				y3 = k2 * x3 + b2;
			}
		} 
		//1y=270, 1y=90 , 1y=-90
		else if ((alpha1 == 270) || (alpha1 == 90) || (alpha1 == -90)) {
			///2y=0, 2y=180 
			if ((alpha2 == 0) || (alpha2 == 180) || (alpha2 == 360)) {
				x3 = x2;
				y3 = y1;
			} else {
				y3 = y1;
				x3 = (y3 - b2) / k2;
			}
		} else if ((alpha2 == 0) || (alpha2 == 180) || (alpha2 == 360)) {
			x3 = x2;
			y3 = k1 * x3 + b1;
		} else if ((alpha2 == 270) || (alpha2 == 90) || (alpha2 == -90)) {
			y3 = y2;
			x3 = (y3 - b1) / k1;
		} else {
			x3 = (b2 - b1) / (k1 - k2);
			y3 = k1 * x3 + b1;
		}


		// katet is the tangent length, so radius = katet / tan(|beta|/2) and arc length =
		// π·r·|beta|/180. For example, beta 90 and katet 10 give r = 10 and pathLen ≈ 15.71.
		katet = Vector2.Distance (new Vector2 (x1, y1), new Vector2 (x3, y3));
		radius = katet / Mathf.Tan (Mathf.Abs (beta) * Mathf.PI / 180 / 2);
		pathLen = Mathf.PI * radius * Mathf.Abs (beta) / 180;
		totalPathLen = pathLen;
	}
		
	protected void ChangeLine() {
		if (!changeLineParamsCalculated) {
			ScoreEventLogger.logger.Log(ScoreEvent.LANE_CHANGED);
			changeLineParamsCalculated = true;
			changeLinePhase = 1;
			turnDirection = changeLineParameters.direction == Direction.LEFT ? -1 : 1;
			finalDirection = changeLineParameters.angle; 
			roadWidth = changeLineParameters.roadWidth;
			alpha = CHANGE_LINE_INITIAL_ALPHA;
			// Angle is not important here - only road width defines the movement
			radius = roadWidth / (Mathf.Tan(alpha * Mathf.PI / 180 / 2) * Mathf.Sin(alpha * Mathf.PI / 180));
			stepCnt = 2; // made only to not be 0
			pathLen = Mathf.PI * radius * alpha / 180;
			totalPathLen = pathLen;
		}

		if (changeLinePhase == 1) {
			if (pathLen > 0) {
				// Predicts this frame's travel with Move's speed formula. The remaining angle is
				// spread over the frames left, e.g. pathLen 20 at 0.1 per frame gives 200 steps.
				// At zero speed nothing rotates.
				distance = (currentEngineForce * Time.deltaTime + 
				            	Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed) * Time.deltaTime;
				if (distance != 0) {
					stepCnt = Mathf.RoundToInt(pathLen / distance);
				} else {
					stepCnt = 0;
				}
				if (stepCnt != 0) {
					deltaBeta = alpha / stepCnt;
				} else {
					deltaBeta = 0;
				}
				if (pathLen > totalPathLen / 2) {
					// Needed to reset to original steering wheel angle
                    steeringWheelAngleDelta = -deltaBeta * turnDirection;
				} else {
                    steeringWheelAngleDelta = deltaBeta * turnDirection;
				}
				transform.Rotate (new Vector3 (0, deltaBeta * turnDirection, 0));
				alpha = alpha - deltaBeta;
				// Progress is the distance Move actually covered, which can differ from the
				// prediction.
				pathLen = pathLen - Move ();
			} else {
				// = again initial value not to be 0
				alpha = CHANGE_LINE_INITIAL_ALPHA;
				stepCnt = 2; // made only to not be 0
				changeLinePhase = 2;
				pathLenRecalculated = false;
			}
		} else {
			if (!pathLenRecalculated) {
				pathLenRecalculated = true;
				// alpha was reset to the initial angle, so phase 2 has the same arc length as
				// phase 1. The opposite rotation sign brings the car back to its original heading.
				pathLen = Mathf.PI * radius * alpha / 180;
			}
			// second phase returns the car to its original direction
			if (pathLen > 0) {
				distance = (currentEngineForce * Time.deltaTime + 
				            	Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed) * Time.deltaTime; 
				if (distance != 0) {
					stepCnt = Mathf.RoundToInt(pathLen / distance);
				} else {
					stepCnt = 0;
				}
				if (stepCnt != 0) {
					deltaBeta = alpha / stepCnt;
				} else {
					deltaBeta = 0;
				}
				if (pathLen > totalPathLen / 2) {
					// Needed to reset to original steering wheel angle
                    steeringWheelAngleDelta = deltaBeta * turnDirection;
				} else {
                    steeringWheelAngleDelta = -deltaBeta * turnDirection;
				}
				transform.Rotate (new Vector3 (0, -deltaBeta * turnDirection, 0));
				alpha = alpha - deltaBeta;
				pathLen = pathLen - Move ();
			} else {
				// Needed to reset to original steering wheel angle
				steeringWheelAngleDelta = 0;

				changeLineParamsCalculated = false;
				// Flipping the direction lets the same sensor parameters accept the opposite key,
				// which changes back.
				changeLineParameters.direction = 
					((changeLineParameters.direction == Direction.LEFT) ? Direction.RIGHT : Direction.LEFT);
				movement = Movement.STRAIGHT;
			}
		}
	}

	protected void Decelerate() {
		// One step per braking cycle. The limit never goes below 0, and braking has no effect once
		// it is 0.
		if (motion != Motion.DECELERATING) {
			if (currentEngineForceLimit > 0) {
				motion = Motion.DECELERATING;
				currentEngineForceLimit -= 1;
				if (rearCar != null) { rearCar.OnFrontCarDecelerate(); }
			}
		}
	}

	/// <summary>
	/// Per-frame integration: speed = F·dt + max(1 - 0.7·dt, 0)·speed. Returns the distance
	/// actually moved. At dt 1/60, F 3 and speed 2: 0.05 + 0.9883·2 ≈ 2.027.
	/// </summary>
	protected float Move() {
		// When the handbrake is on, the engine force is decreasing
		if (handbrakeState == HandbrakeState.ON) {
			if (currentEngineForce > 0) {
				currentEngineForce -= 0.15f * Time.deltaTime;
				if (currentEngineForce < 0) {
					speed = 0;
					currentEngineForce = 0;
					currentEngineForceLimit = 0;
					motion = Motion.STANDING;
					_LogCarStopEvent();
				} else {
					speed = currentEngineForce * Time.deltaTime + 
                        Mathf.Max((1 - FRICTION * Time.deltaTime), 0) * speed;
				}
			}
		} else if (engineState == EngineState.STARTED) {
			// Clamping to maxEngineForce every frame is how ForceStop and the sensors cap the car.
			if (maxEngineForce < currentEngineForceLimit) {
				currentEngineForceLimit = maxEngineForce;
				motion = Motion.DECELERATING;
			}

			switch (motion) {
				case Motion.ACCELERATING:
					if (Mathf.Abs(currentEngineForce) < currentEngineForceLimit) {
						// Force ramps by 2 per second until it reaches the limit, then snaps to it
						// and switches to MOVING. From 0 to a limit of 1 takes about 0.5 s.
						currentEngineForce += 2 * Time.deltaTime;
					} else {
						motion = Motion.MOVING;
						currentEngineForce = currentEngineForceLimit;
					}

					speed = currentEngineForce * Time.deltaTime + 
						Mathf.Max((1 - FRICTION * Time.deltaTime), 0) * speed;
					break;
				case Motion.DECELERATING:
					// Force falls by 3.5 per second. Negative force can push speed below zero, and
					// that is treated as a stop.
					currentEngineForce -= 3.5f * Time.deltaTime;

					speed = currentEngineForce * Time.deltaTime + 
						Mathf.Max((1 - FRICTION * Time.deltaTime), 0) * speed;
					if (speed < 0) {
						speed = 0;
						currentEngineForce = 0;
						currentEngineForceLimit = 0;
						motion = Motion.STANDING;
						_LogCarStopEvent();
					} else if (currentEngineForce < currentEngineForceLimit) {
						currentEngineForce = currentEngineForceLimit;
						if (currentEngineForce <= 0) {
							// Needed to fix bug with sudden speed increase
							speed = 0;
							currentEngineForce = 0;
							currentEngineForceLimit = 0;
							motion = Motion.STANDING;
							_LogCarStopEvent();
						} else {
							motion = Motion.MOVING;
						}
					}
					break;
				case Motion.MOVING:
					// Needed to fix bug when the accelerator is not pressed
					if (!InputController.MustAccelerate()) {
						currentEngineForce -= ENGINE_FORCE_DEC * Time.deltaTime;
						currentEngineForceLimit = currentEngineForce;
					}
					speed = currentEngineForce * Time.deltaTime + 
						Mathf.Max((1 - FRICTION * Time.deltaTime), 0) * speed;
					break;
			}
		}

		Vector3 startPoint = transform.position;
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		float distanceRes = Vector3.Distance(startPoint, transform.position);

		return distanceRes;
	}

	private void Turn() {
		if (!turnParamsCalculated) {
			turnParamsCalculated = true;
			CalcTurnParams();
			ScoreEventLogger.logger.Log(ScoreEvent.BEGIN_TURNING);
		}
		// With zero speed or force, no rotation is applied, so the car never turns in place.
		if (speed != 0 && currentEngineForce != 0) {
			// Frames left at the current speed. For example, pathLen 16 at 0.2 per frame gives 80
			// steps, so deltaBeta = beta/80.
			stepCnt = Mathf.RoundToInt(pathLen / (speed * Time.deltaTime)); 
			if (stepCnt != 0) {
				deltaBeta = beta / stepCnt;
			} else {
				deltaBeta = 0;
			}
		} else {
			stepCnt = 0;
			deltaBeta = 0;
		}

		if (pathLen > totalPathLen / 2) {
			// Needed to reset to original steering wheel angle
			steeringWheelAngleDelta = -deltaBeta;
		} else {
			steeringWheelAngleDelta = deltaBeta;
		}
		transform.Rotate (new Vector3(0, deltaBeta, 0));
		pathLen -= Move();

		// Snaps onto a line through the turn point and to exactly targetAngle, discarding drift
		// from the per-frame rotations.
		if (pathLen < 0) {
			// Needed to reset to original steering wheel angle
			steeringWheelAngleDelta = 0;

			float x = 0, y = 0;

			if (targetAngle == 90 || targetAngle == -90 || targetAngle == 270) {
				y = targetY;
				x = transform.position.x;
			} else if (targetAngle == 0 || targetAngle == 180 || targetAngle == 360) {
				x = targetX;
				y = transform.position.z;
			} else {
				float k = Mathf.Tan ((90 - targetAngle) * Mathf.PI / 180);
				float b = targetY - k * targetX;
				x = transform.position.x;
				y = k * x + b;
			}

			transform.position = new Vector3(x, transform.position.y, y);

			transform.rotation = Quaternion.Euler(new Vector3(0, targetAngle, 0));

			turnParamsCalculated = false;
			movement = Movement.STRAIGHT;
			trailY++;
			ScoreEventLogger.logger.Log(ScoreEvent.END_TURNING);
		}
		// beta holds the angle still to turn, so the next frame spreads only what is left.
		beta = beta - deltaBeta;
	}

	protected void _LogCarStopEvent() {
		ScoreEventLogger.logger.Log(ScoreEvent.SPEED_BECAME_ZERO);
		// Logged only when the tram is over 35 units away and the headings are within 10° of
		// perpendicular.
		if (tram != null
			&& Vector3.Distance(transform.position, tram.transform.position) > MIN_DIST_TO_TRAM
			&& Mathf.Abs(Vector3.Angle(transform.forward, tram.transform.forward) - 90.0f) < 10.0f) {
			ScoreEventLogger.logger.Log(ScoreEvent.STOP_IN_TWO_METERS_FROM_TRAM);
		}
	}

	public void OnTrafficLightSwitch(TLColor newColor, TLColor prevColor) {
		if (newColor == TLColor.GREEN) {
			ScoreEventLogger.logger.Log(ScoreEvent.GREEN_TRAFFIC_LIGHT_ON);
		}
	}
		
	protected void _OnChangeVarValueSensor (ChangeVarValueSensor sensor) {
    ChangeVarValueSensor.Variable variable = sensor.variable;
    switch (variable) {
      // Sets the cap and limit to the sensor value and starts accelerating toward it, whatever the
      // gear, engine or handbrake state.
      case ChangeVarValueSensor.Variable.MaxEngineForce:
        maxEngineForce = sensor.value;
        currentEngineForce += ENGINE_FORCE_STEP;
        currentEngineForceLimit = maxEngineForce;
        motion = Motion.ACCELERATING;
        break;
    }
	}


  #region Car

    public Vector3 GetForward () {
        return transform.forward;
    }

    public float GetLength () {
      // Uses the largest world-space extent of the collider. Requires a Collider on this object.
      Collider collider = GetComponent<Collider>();
      return Mathf.Max(collider.bounds.size.x, Mathf.Max(collider.bounds.size.y, collider.bounds.size.z));
    }

    public string GetName () {
        return name;
    }

    public Vector3 GetPosition () {
        return transform.position;
    }

    public float GetCurrentEngineForceLimit () {
        return currentEngineForceLimit;
    }

    public Motion GetMotion () {
      return motion;
    }

    public Movement GetMovement () {
      return movement;
    }

    public Direction GetTurnDirection () {
      return turnParameters.direction;
    }
    
    /// <summary>
    /// The player is driven by input, so notifications from other cars, stop points and lane data
    /// are ignored.
    /// </summary>
    public void OnFrontCarAccelerate () {
    }

    public void OnFrontCarDecelerate () {
    }

    public void OnFrontCarStop (Vector3 stopPoint, float carLength) {
    }

    public void SetAdjacentLaneCarList (CarList adjacentLaneCarList) {
    }

    public void SetFrontCar (Car car) {
      frontCar = car;
    }

    public void SetRearCar (Car car) {
      rearCar = car;
    }

    public void SetRoadDirection (RoadDirection roadDirection) {
    }

    public void StartMoving () {
      // Goes through Accelerate, so it has no effect in PARK, with the engine stopped, or with the
      // handbrake on.
      Accelerate();
    }

    public void StopByPoint (Vector3 stopPoint) {
    }

	#endregion
}
