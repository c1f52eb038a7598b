/*
 * Drives a tram with an Engine asset and a legacy Animation component, reacting to sensor
 * triggers. Start registers the tram as the engine's stop handler, halts the engine and runs its
 * Work coroutine on this transform; ticking the start flag in the inspector then begins
 * acceleration. A stop sensor makes the engine brake to the sensor's point, and the finished stop
 * opens the doors, waits for passengers, closes them and accelerates again. A turn sensor halts
 * the engine, plays the left-turn clip, then moves and rotates the tram to match the clip's end
 * and resumes. The traffic callbacks of Car do nothing here.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class TramController : MonoBehaviour, EngineEventHandler, Car
{
    private const string LEFT_TURN_ANIMATION_NAME = "LeftTurn";
    private const float LEFT_TURN_ANIMATION_SPEED = 1.8f;
    private const string OPEN_DOORS_ANIMATION_NAME = "OpenDoors";
    private const float OPEN_DOORS_ANIMATION_SPEED = 1f;
    /// <summary>
    /// Seconds the doors stay fully open before _CloseDoors runs.
    /// </summary>
    private const float WAIT_FOR_PASSENGERS_PERIOD = 7f;
    /// <summary>
    /// True from the end of the opening clip until the end of the closing clip.
    /// </summary>
    public bool areDoorsOpen { get { return _areDoorsOpen; } }
    [SerializeField]
    protected Engine engine;
    /// <summary>
    /// Inspector switch read in Update; it is cleared at once, so each tick starts the engine one
    /// time.
    /// </summary>
    [SerializeField]
    private bool start;
    [SerializeField]
    protected Transform playerTransform;
    /// <summary>
    /// Corners of a rectangle in the world x-z plane used by _IsPlayerVisible, with each Vector2's
    /// y compared against world z.
    /// </summary>
    [SerializeField]
    protected Vector2 playerPosMax = Vector2.zero;
    [SerializeField]
    protected Vector2 playerPosMin = Vector2.zero;
    /// <summary>
    /// Last sensor collider acted on; entering that same collider again right after is ignored, but
    /// it is handled again once another sensor has been entered.
    /// </summary>
    private Collider _otherTrigger;
    private Animation _animation;
    private bool _areDoorsOpen;

    private void Start()
    {
        _Init();
        _Assert();

        engine.AddEventHandler(this);
        // Halt makes the engine start as STILL, so the tram stands until StartMoving.
        engine.Halt();
        // StartCoroutine runs Work up to its first yield at once, which stores the transform that
        // a later StopAt measures from.
        StartCoroutine(engine.Work(transform));
    }

    private void Update()
    {
        if (start)
        {
            start = false;

            StartMoving();
        }
    }

    public void OnEngineStop()
    {
        _OpenDoors();
    }

    public void StartMoving()
    {
        engine.Accelerate();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("TramStopSensor") && other != _otherTrigger)
        {
            _otherTrigger = other;

            // StopAt takes a Vector2, which Engine reads as world x and z.
            engine.StopAt(other.GetComponent<TramStopSensor>().StopPoint);
        }

        if(other.CompareTag("TramTurnSensor") && other != _otherTrigger)
        {
            _otherTrigger = other;

            // Halt keeps the engine's speed, so Resume after the turn continues at the same speed.
            engine.Halt();
            _animation.Play(LEFT_TURN_ANIMATION_NAME);

            StartCoroutine(_WaitForLeftTurnAnimationEnd());
        }
    }

    private void _Assert()
    {
    }

    private void _CloseDoors()
    {
        // Playing the opening clip backwards from its last frame closes the doors with the same
        // clip.
        _animation[OPEN_DOORS_ANIMATION_NAME].time = _animation[OPEN_DOORS_ANIMATION_NAME].length;
        _animation[OPEN_DOORS_ANIMATION_NAME].speed = -1;
        _animation.Play(OPEN_DOORS_ANIMATION_NAME);

        StartCoroutine(_WaitForCloseDoorsAnimationEnd());
    }

    private void _Init()
    {
        _animation = GetComponent<Animation>();
        _animation[LEFT_TURN_ANIMATION_NAME].speed = LEFT_TURN_ANIMATION_SPEED;
    }

    /// <summary>
    /// Что трамвай делает после поворота.
    /// </summary>
    private void _OnLeftTurnComplete()
    {
        // The offset is applied along local axes before the rotation; swapping the two lines would
        // move the tram along the turned axes instead.
        transform.Translate(new Vector3(-12.3f, 0f, -35.552f));
        // Turns -90 degrees about the y axis, which is a left turn.
        transform.Rotate(new Vector3(0f, -90f, 0f));
        engine.Resume();
    }

    private void _OpenDoors()
    {
        // Speed is set back to forward play because _CloseDoors leaves it at -1.
        _animation[OPEN_DOORS_ANIMATION_NAME].speed = OPEN_DOORS_ANIMATION_SPEED;
        _animation.Play(OPEN_DOORS_ANIMATION_NAME);

        StartCoroutine(_WaitForPassengers());
    }

    private System.Collections.IEnumerator _WaitForCloseDoorsAnimationEnd()
    {
        // isPlaying is true while any clip on the component plays, so this waits for all animation
        // to end.
        while(_animation.isPlaying)
        {
            yield return null;
        }

        _areDoorsOpen = false;
        engine.Accelerate();

        // The tutor message plays only during the Seitenstrasse1 sequence and only when the player
        // stands inside the window rectangle.
        if(ScoreEventLogger.logger.currentEventSequenceType == ScoreEventSequenceType.Seitenstrasse1 && _IsPlayerVisible())
        {
            TutorController.GetTutor().PlayMessage(TutorMessage.MSGN_SIM2_AFTER1STSTOP);
        }
    }

    /// <summary>
    /// Determine if player is visible in the window.
    /// </summary>
    protected bool _IsPlayerVisible()
    {
        var playerPos = playerTransform.position;
        // Bounds are inclusive; with both corners left at zero, only a player at exactly x 0, z 0
        // counts as visible.
        return playerPosMin.x <= playerPos.x && playerPos.x <= playerPosMax.x &&
               playerPosMin.y <= playerPos.z && playerPos.z <= playerPosMax.y;
    }

    private System.Collections.IEnumerator _WaitForPassengers()
    {
        while(_animation.isPlaying)
        {
            yield return null;
        }

        _areDoorsOpen = true;

        yield return new WaitForSeconds(WAIT_FOR_PASSENGERS_PERIOD);
        _CloseDoors();
    }

    private System.Collections.IEnumerator _WaitForLeftTurnAnimationEnd()
    {
        while(_animation.isPlaying)
        {
            yield return null;
        }

        _OnLeftTurnComplete();

        // Replaying the clip for one frame and then stopping it puts the animated parts back at
        // the clip's start while the transform keeps the turn.
        _animation.Play(LEFT_TURN_ANIMATION_NAME);
        yield return null;
        _animation.Stop(LEFT_TURN_ANIMATION_NAME);
    }

    public Vector3 GetForward()
    {
        return transform.forward;
    }

    public float GetLength()
    {
        var collider = GetComponent<Collider>();
        // Length is the largest side of the collider's world bounding box, so 2.6 by 3.5 by 30
        // gives 30.
        return Mathf.Max(collider.bounds.size.x, Mathf.Max(collider.bounds.size.y, collider.bounds.size.z));
    }

    public string GetName()
    {
        return name;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public float GetCurrentEngineForceLimit()
    {
        return engine.ForceLimit;
    }

    public Motion GetMotion()
    {
        return engine.Motion;
    }

    public Movement GetMovement()
    {
        // A fixed value: the tram reports straight movement and a left turn direction whatever it
        // is doing.
        return Movement.STRAIGHT;
    }

    public Direction GetTurnDirection()
    {
        return Direction.LEFT;
    }

    public void OnFrontCarAccelerate()
    {
        // These traffic coordination calls have no effect on the tram; it moves only through its
        // own sensors and engine.
        return;
    }

    public void OnFrontCarDecelerate()
    {
        return;
    }

    public void OnFrontCarStop(Vector3 stopPoint, float carLength)
    {
        return;
    }

    public void SetAdjacentLaneCarList(CarList adjacentLaneCarList)
    {
        return;
    }

    public void SetFrontCar(Car car)
    {
        return;
    }

    public void SetRearCar(Car car)
    {
        return;
    }

    public void SetRoadDirection(RoadDirection roadDirection)
    {
        return;
    }

    public void StopByPoint(Vector3 stopPoint)
    {
        return;
    }
}
