/*
 * Moves a vehicle transform forward each frame from a simple force-and-friction model, kept as a
 * ScriptableObject asset with a status machine. Work is a coroutine that stores the transform and,
 * on every frame the status is not STILL, calls _Move, which updates speed through _CalculateSpeed
 * and _CalculateCurrentForce and then translates along forwardDirection. Accelerate, Halt, Resume
 * and StopAt only set the status (StopAt also fixes a constant deceleration), so they take effect
 * on the next step of Work. When a stop completes, each registered EngineEventHandler receives
 * OnEngineStop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[CreateAssetMenu(menuName = "Driver 3D/Scriptable Object/Engine")]
public class Engine : ScriptableObject
{
    public enum EngineStatus
    {
        ACCELERATING,
        DECELERATING,
        STEADY,
        STOPPING,
        STILL
    }
    [SerializeField]
    protected float forceDecreaseRatio;
    [SerializeField]
    protected float forceIncreaseRatio;
    /// <summary>
    /// Cap on currentForce; with the friction term in _CalculateSpeed the speed settles near
    /// forceLimit / 0.7, so a limit of 7 gives a top speed of about 10.
    /// </summary>
    [SerializeField]
    protected float forceLimit;
    /// <summary>
    /// A direction in the vehicle's local space, because Transform.Translate moves in Space.Self by
    /// default.
    /// </summary>
    [SerializeField]
    protected Vector3 forwardDirection = Vector3.forward;

    public EngineStatus Status { get { return _status; } }
    public float ForceLimit { get { return forceLimit; } }
    /// <summary>
    /// Translates the engine status into the Motion enum that callers read, with STEADY shown as
    /// MOVING and STILL as STANDING.
    /// </summary>
    public Motion Motion
    {
        get
        {
            Motion motion = Motion.STANDING;

            switch(_status)
            {
                case EngineStatus.ACCELERATING:
                    motion = Motion.ACCELERATING;
                    break;
                case EngineStatus.DECELERATING:
                    motion = Motion.DECELERATING;
                    break;
                case EngineStatus.STEADY:
                    motion = Motion.MOVING;
                    break;
                case EngineStatus.STOPPING:
                    motion = Motion.STOPPING;
                    break;
                case EngineStatus.STILL:
                    motion = Motion.STANDING;
                    break;
            }

            return motion;
        }
    }

    /// <summary>
    /// Fraction of speed lost per second in _CalculateSpeed; at a deltaTime of 0.02 it removes 1.4%
    /// of the speed each frame.
    /// </summary>
    protected const float FRICTION = 0.7f;
    protected float currentForce;
    /// <summary>
    /// Constant deceleration set by _CalculateStoppingParams and used only while the status is
    /// STOPPING.
    /// </summary>
    protected float mg;
    /// <summary>
    /// Neither Halt nor Resume touches speed or currentForce, so a resumed vehicle continues at the
    /// speed it had when halted.
    /// </summary>
    protected float speed;
    protected EngineStatus _status = EngineStatus.STILL;
    protected Transform vehicleTransform;
    private List<EngineEventHandler> eventHandlerList;

    public void Accelerate()
    {
        _status = EngineStatus.ACCELERATING;
    }

    /// <summary>
    /// The list is created on first use; a handler added twice is notified twice.
    /// </summary>
    public void AddEventHandler(EngineEventHandler handler)
    {
        if(eventHandlerList == null)
        {
            eventHandlerList = new List<EngineEventHandler>();
        }

        eventHandlerList.Add(handler);
    }

    public void Halt()
    {
        _status = EngineStatus.STILL;
    }

    public void Resume()
    {
        _status = EngineStatus.STEADY;
    }

    public void StopAt(Vector2 stopPoint)
    {
        _CalculateStoppingParams(stopPoint);
        _status = EngineStatus.STOPPING;
    }

    /// <summary>
    /// Must be running before StopAt is called, because StopAt measures from vehicleTransform,
    /// which is only set here; the loop runs until the coroutine is stopped or its host is
    /// destroyed.
    /// </summary>
    public IEnumerator Work(Transform vehicleTransform)
    {
        this.vehicleTransform = vehicleTransform;

        while (true)
        {
            if (_status != EngineStatus.STILL)
            {
                _Move();
            }

            yield return null;
        }
    }

    protected void _CalculateCurrentForce()
    {
        switch(_status)
        {
            case EngineStatus.ACCELERATING:
                // Force grows by 2 per second, so from zero it reaches a limit of 7 after about
                // 3.5 seconds; the first frame that finds it at or above the limit snaps it to the
                // limit and switches to STEADY.
                if(Mathf.Abs(currentForce) < forceLimit)
                {
                    currentForce += 2 * Time.deltaTime;
                }
                else
                {
                    _status = EngineStatus.STEADY;
                    currentForce = forceLimit;
                }
                break;
            default:
                break;
        }
    }

    protected void _CalculateSpeed()
    {
        if(_status == EngineStatus.STOPPING)
        {
            speed -= mg * Time.deltaTime;

            // Speed is clamped to zero, so it never goes negative; the stop is announced once,
            // because the status becomes STILL. A vehicle told to stop while standing stops at once.
            if (speed <= 0)
            {
                speed = 0;
                currentForce = 0;
                _status = EngineStatus.STILL;

                _SendEngineStopEvent();
            }
        }
        else
        {
            _CalculateCurrentForce();
            // Adds the force term to the previous speed shrunk by friction; the Max keeps the
            // factor from going negative on a frame longer than about 1.43 s. Example: force 5,
            // speed 10, deltaTime 0.02 gives 0.1 + 0.986 * 10 = 9.96.
            speed = currentForce * Time.deltaTime + Mathf.Max(1 - FRICTION * Time.deltaTime, 0) * speed;
        }
    }

    protected void _CalculateStoppingParams(Vector2 stopPoint)
    {
        // The stop point's x and y are read as world x and z at height 0, so any height of the
        // vehicle adds to the distance.
        float ds = Vector3.Distance(vehicleTransform.position, new Vector3(stopPoint.x, 0f, stopPoint.y));

        // Deceleration v²/(2d) that brings the current speed to zero over that distance: speed 10
        // and 25 units give 2, so the vehicle stops after about 5 seconds, having covered about 25
        // units.
        mg = (speed * speed) / (2 * ds);
    }

    protected void _Move()
    {
        _CalculateSpeed();

        vehicleTransform.Translate(forwardDirection * speed * Time.deltaTime);
    }

    private void _SendEngineStopEvent()
    {
        if(eventHandlerList != null)
        {
            foreach(var handler in eventHandlerList)
            {
                handler.OnEngineStop();
            }
        }
    }
}
