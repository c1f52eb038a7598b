/*
 * Runs an intersection's light cycle from a TrafficLightStateList. Start applies the phase after
 * _stepNum at once. Once a Player enters the trigger, Update counts _timeTillSwitch down while the
 * game is not paused. At zero, Switch advances to the next phase, wrapping around, and pushes its
 * colors to every car and pedestrian head. Read-only properties expose the step, remaining time,
 * current phase and head positions.
 */
using UnityEngine;

public class TrafficLightSwitchController : MonoBehaviour
{

    [SerializeField] private TrafficLightController trafficLightC1P3;
    [SerializeField] private TrafficLightController trafficLightC2C3;
    [SerializeField] private TrafficLightController trafficLightC4P1;
    [SerializeField] private TrafficLightController trafficLightC5C6;
    
    [SerializeField] private TrafficLightController trafficLightP1;
    [SerializeField] private TrafficLightController trafficLightP2L;
    [SerializeField] private TrafficLightController trafficLightP2R;
    [SerializeField] private TrafficLightController trafficLightP3;
    [SerializeField] private TrafficLightController trafficLightP4L;
    [SerializeField] private TrafficLightController trafficLightP4R;

    [SerializeField] private TrafficLightStateList _stateList;
    /// <summary>
    /// Start advances this before using it, so an initial value k begins the cycle at phase (k + 1)
    /// mod length.
    /// </summary>
    [SerializeField] private int _stepNum;

    public int stepNum{ get { return _stepNum; }}
    [SerializeField] private float _timeTillSwitch;
    public float timeTillSwitch{ get { return _timeTillSwitch; }}
    /// <summary>
    /// Indexes the list directly, so _stepNum must be within its bounds.
    /// </summary>
    public TrafficLightStateList.TrafficLightState state {
        get {
            return _stateList.list[_stepNum];
        }
    }
    public bool isActive;
    protected GameController gameController;

    public Vector3 c1p3Pos {
        get {
            return trafficLightC1P3.transform.position;
        }
    }

    public Vector3 c2c3Pos {
        get {
            return trafficLightC2C3.transform.position;
        }
    }

    public Vector3 c4p1Pos {
        get {
            return trafficLightC4P1.transform.position;
        }
    }

    public Vector3 c5c6Pos {
        get {
            return trafficLightC5C6.transform.position;
        }
    }

    public Vector3 p1Pos {
        get {
            return trafficLightP1.transform.position;
        }
    }

        public Vector3 p2lPos {
        get {
            return trafficLightP2L.transform.position;
        }
    }

        public Vector3 p2rPos {
        get {
            return trafficLightP2R.transform.position;
        }
    }

        public Vector3 p3Pos {
        get {
            return trafficLightP3.transform.position;
        }
    }

        public Vector3 p4lPos {
        get {
            return trafficLightP4L.transform.position;
        }
    }

        public Vector3 p4rPos {
        get {
            return trafficLightP4R.transform.position;
        }
    }

    /// <summary>
    /// The player's entry sets isActive. Other colliders and leaving never change it.
    /// </summary>
    private void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player"))
        {
            isActive = true;
        }
        
    }

    void Start()
    {
        // Update needs this, so an object tagged GameController must exist at Start.
        gameController = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameController>();
        Switch();
    }

    protected void Switch()
    {
        // Wraps the cycle: with 4 phases, step 3 becomes 0.
        _stepNum = (_stepNum + 1) % _stateList.list.Length;
        TrafficLightStateList.TrafficLightState currentData = _stateList.list[_stepNum];
        // Any overshoot below zero is dropped, and the timer restarts at the full duration.
        _timeTillSwitch = currentData.duration;

        trafficLightC1P3.Switch(1, currentData.car_1);
        // Head 2 of C1P3 and of C4P1 shows pedestrian_1_3, the same color as P1 and P3.
        trafficLightC1P3.Switch(2, currentData.pedestrian_1_3);

        trafficLightC2C3.Switch(1, currentData.car_2);
        trafficLightC2C3.Switch(2, currentData.car_3);

        trafficLightC4P1.Switch(1, currentData.car_4);
        trafficLightC4P1.Switch(2, currentData.pedestrian_1_3);

        trafficLightC5C6.Switch(1, currentData.car_5);
        trafficLightC5C6.Switch(2, currentData.car_6);

        trafficLightP1.Switch(1, currentData.pedestrian_1_3);

        // The left and right heads of P2 and of P4 share pedestrian_2_4.
        trafficLightP2L.Switch(1, currentData.pedestrian_2_4);
        trafficLightP2R.Switch(1, currentData.pedestrian_2_4);

        trafficLightP3.Switch(1, currentData.pedestrian_1_3);

        trafficLightP4L.Switch(1, currentData.pedestrian_2_4);
        trafficLightP4R.Switch(1, currentData.pedestrian_2_4);
    }

    private void Update()
    {
        if(isActive && !gameController.IsGamePaused())
        {
            _timeTillSwitch -= Time.deltaTime;
            // At most one phase advances per frame, even if a frame outlasts a phase.
            if(_timeTillSwitch <= 0)
            {
                Switch();
            }
        }
    }
}
