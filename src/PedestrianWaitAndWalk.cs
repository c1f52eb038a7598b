/*
 * Walks a pedestrian through an AIWaypointNetwork using a NavMeshAgent, with an Animator supplying
 * the motion. The agent plans the path, Update turns its desired velocity into Angle and Speed
 * parameters and turns the body, and OnAnimatorMove feeds root motion back as agent velocity. On
 * reaching waypoint 0 the agent is disabled and the pedestrian turns toward the tram. It waits for
 * the doors to open, parents itself to the tram and heads for the next waypoint. At any other
 * waypoint it waits for the doors to close and is then destroyed. The tram comes through the tram
 * setter, which PedestrianVisualSensor calls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class PedestrianWaitAndWalk : MonoBehaviour
{
    [SerializeField] private AIWaypointNetwork _waypointNetwork;
    [SerializeField] private int _currentWaypointIndex;
    /// <summary>
    /// These public fields mirror the agent's path state and are refreshed every Update, for
    /// viewing only.
    /// </summary>
    public bool HasPath;
    public bool PathPending;
    public bool PathStale;
    public NavMeshPathStatus PathStatus = NavMeshPathStatus.PathInvalid;
    public AnimationCurve JumpCurve = new AnimationCurve();
    /// <summary>
    /// One-shot flags, likely set from the Inspector: Update fires the matching trigger once and
    /// clears the flag.
    /// </summary>
    public bool turnLeft, turnRight;
    public float DesiredVelocity;
    
    private NavMeshAgent _navAgent;
    private Animator _animator;
    private float _smoothAngle;
    private TramController _tram;

    /// <summary>
    /// The hashes are computed once in Start, so the per-frame animator calls skip string lookups.
    /// </summary>
    private int _angleHash;
    private int _speedHash;
    private int _turnLeftHash;
    private int _turnRightHash;



    public TramController tram{
        set{
            _tram = value;
        }
    }

    void Start()
    {
        _angleHash = Animator.StringToHash("Angle");
        _speedHash = Animator.StringToHash("Speed");
        _turnLeftHash = Animator.StringToHash("TurnLeft");
        _turnRightHash = Animator.StringToHash("TurnRight");
        _navAgent = GetComponent<NavMeshAgent>();
        _animator = GetComponent<Animator>();
        // Rotation is left to the slerp in Update and to root rotation in OnAnimatorMove.
        _navAgent.updateRotation = false;
    }

    public void SetNextDestination(bool increment)
    {
        // Re-enables the agent, which Update disables on arrival.
        _navAgent.enabled = true;
        int inc = increment ? 1 : 0;
        Transform nextWaypointTransform = null;
        // Wraps to 0 past the end. With 3 waypoints, index 2 plus increment gives 0. With
        // increment false the index stays unless it is already out of range.
        int nextWaypoint = ((_currentWaypointIndex + inc) >= _waypointNetwork.Waypoints.Count ? 0 : (_currentWaypointIndex + inc));
        nextWaypointTransform = _waypointNetwork.Waypoints[nextWaypoint];

        if(nextWaypointTransform != null)
        {
            _currentWaypointIndex = nextWaypoint;
            _navAgent.destination = nextWaypointTransform.position;
        }
        else
        {
            // The index still advances when the waypoint entry is null, but the old destination is
            // kept.
            _currentWaypointIndex = nextWaypoint;
        }
    }

    void Update()
    {
        HasPath = _navAgent.hasPath;
        PathPending = _navAgent.pathPending;
        PathStale = _navAgent.isPathStale;
        PathStatus = _navAgent.pathStatus;
        DesiredVelocity = _navAgent.desiredVelocity.magnitude;

        if(turnLeft)
        {
            turnLeft = false;
            _animator.SetTrigger(_turnLeftHash);
            
        }
        if(turnRight)
        {
            turnRight = false;
            _animator.SetTrigger(_turnRightHash);
            
        }

        if(_navAgent.enabled)
        {
            // Turns desired velocity into local space. Atan2(x, z) then gives the heading relative
            // to forward: straight right is 90 and straight left is -90.
            Vector3 localVelocity = transform.InverseTransformVector(_navAgent.desiredVelocity);
            float angle = Mathf.Atan2(localVelocity.x, localVelocity.z) * Mathf.Rad2Deg;
            // The animator angle changes by at most 30 degrees per second.
            _smoothAngle = Mathf.MoveTowardsAngle(_smoothAngle, angle, 30.0f * Time.deltaTime);
            _animator.SetFloat(_angleHash, _smoothAngle);
            _animator.SetFloat(_speedHash, localVelocity.magnitude);
            // Skips a zero velocity, for which LookRotation has no direction to face.
            if (_navAgent.desiredVelocity.sqrMagnitude > Mathf.Epsilon)
            {
                Quaternion lookRotation = Quaternion.LookRotation(_navAgent.desiredVelocity);
                // A factor of 5·dt at a 0.02 s frame moves the body 10% of the way toward the
                // target rotation each frame.
                transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, 5.0f * Time.deltaTime);
            }
            // Arrival test. Requiring hasPath and no pending path stops a freshly set destination
            // from counting as already reached.
            if (_navAgent.hasPath && _navAgent.remainingDistance <= _navAgent.stoppingDistance && !PathPending)
            {
                _navAgent.enabled = false;
                _animator.SetFloat(_speedHash, 0);
                if (_currentWaypointIndex == 0)
                {
                    // In Unity's y-up frame a negative y in Cross(forward, toTram) means the tram
                    // is on the left. _tram must be set before the pedestrian reaches waypoint 0.
                    if (Vector3.Cross(transform.forward,_tram.transform.position - transform.position).y < 0)
                    {
                        _animator.SetTrigger(_turnLeftHash);
                    }
                    else
                    {
                        _animator.SetTrigger(_turnRightHash);
                    }
                }
                else
                    transform.Translate(Vector3.up * 0.35f);
            }
        }
        else
        {
            if(_currentWaypointIndex == 0)
            {
                if (_tram != null && _tram.areDoorsOpen)
                {
                    // worldPositionStays keeps the current world position, so the pedestrian then
                    // moves with the tram.
                    transform.SetParent(_tram.transform, true);
                    // This re-enables the agent, so the waiting branch runs only once.
                    SetNextDestination(true);
                }
            }
            else
            {
                // At a non-zero index _tram is read without a null check, so it must be set by
                // this point.
                if (!_tram.areDoorsOpen)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    void OnAnimatorMove()
    {
        // Root motion drives the agent: velocity = deltaPosition / deltaTime. The deltaTime > 0
        // check avoids dividing by zero when time is paused.
        if (_navAgent.enabled && Time.deltaTime > 0)
        {
            _navAgent.velocity = _animator.deltaPosition / Time.deltaTime;
        }
        else
        {
            // While the agent is disabled, rotation from the turn animations is applied directly.
            transform.rotation = _animator.rootRotation;
        }
    }

    /// <summary>
    /// Moves the agent across its current off-mesh link over duration seconds. It lerps from start
    /// to end and adds JumpCurve height at each normalized time t.
    /// </summary>
    IEnumerator Jump(float duration)
    {
        OffMeshLinkData data = _navAgent.currentOffMeshLinkData;
        Vector3 startPos = _navAgent.transform.position;
        // baseOffset lifts the end point to the height of the agent's transform.
        Vector3 endPos = data.endPos + (_navAgent.baseOffset * Vector3.up);
        float time = 0.0f;
        while (time <= duration)
        {
            float t = time / duration;
            _navAgent.transform.position = Vector3.Lerp(startPos, endPos, t) + (JumpCurve.Evaluate(t) * Vector3.up);
            time += Time.deltaTime;
            yield return null;
        }
        // Snaps to the exact end, because the last loop step usually stops short of t = 1, then
        // marks the link as done.
        _navAgent.transform.position = endPos;
        _navAgent.CompleteOffMeshLink();
    }
}
