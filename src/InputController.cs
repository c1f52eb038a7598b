/*
 * Turns Unity Input Manager state into driving commands through static methods, each reading a
 * named virtual button or axis. Held actions (pedals, steering, looking at mirrors and windows)
 * use GetButton or an axis and stay true every frame the input is held; toggles and mode switches
 * use GetButtonDown, true only in the frame of the press, so one press acts once. Pedal and wheel
 * axes pass through thresholds, with a keyboard button as an alternative to each.
 */
using UnityEngine;

public class InputController
{
    /// <summary>
    /// Each string must match a virtual input's name in the project's Input Manager exactly,
    /// spelling included.
    /// </summary>
    protected const string ACCELERATE_BUTTON = "Accelerate (Keyboard)";
    protected const string ACCELERATION_AXIS_PEDAL = "Accelerate (Steering Wheel)";
    protected const string BRAKE_AXIS_PEDAL = "Brake (Steering Wheel)";
    protected const string BRAKE_BUTTON = "Brake (Keyboard)";
    protected const string ENGINE_MODE_BACKWARDS_BUTTON = "Engine Mode Backwards";
    protected const string ENGINE_MODE_DRIVE_BUTTON = "Engine Mode Drive";
    protected const string ENGINE_MODE_PARK_BUTTON = "Engine Mode Park";
    protected const string ENGINE_START_STOP_BUTTON = "Start/Stop Engine";
    protected const string HANDBRAKE_BUTTON = "Hand Brake";
    protected const string INSIDE_MIRROR_BUTTON = "Inside Mirror";
    protected const string LEFT_BLINKER_BUTTON = "Toggle Left Turn Signal";
    protected const string LEFT_MIRROR_BUTTON = "Left Mirror";
    protected const string LEFT_WINDOW_BUTTON = "Left Window";
    protected const string RIGHT_BLINKER_BUTTON = "Toggle Right Turn Signal";
    protected const string RIGHT_MIRROR_BUTTON = "Right Mirror";
    protected const string RIGHT_WINDOW_BUTTON = "Right Window";
    protected const string TURN_LEFT_BUTTON = "Turn Left (Keyboard)";
    protected const string TURN_RIGHT_BUTTON = "Turn Rigtht (Keyboard)";
    protected const string TURN_AXIS_WHEEL = "Turn (Steering Wheel)";

    /// <summary>
    /// A pedal counts as pressed when its axis is nonzero and below 0.5: 0.3 and -1 count, 0 and
    /// 0.7 do not.
    /// </summary>
    protected const float PEDAL_THRASHHOLD = 0.5f;
    /// <summary>
    /// Steering needs a raw axis beyond 0.25 either way; between -0.25 and 0.25 neither turn method
    /// reports true.
    /// </summary>
    protected const float STEERING_WHELL_THRASHHOLD = 0.25f;

    /// <summary>
    /// Carries no state; every member is static.
    /// </summary>
    public InputController()
    {
    }

    //************************************************
    //Car Movement Related Methods
    //************************************************
    public static bool MustAccelerate()
    {
        // The keyboard button alone is enough, whatever the pedal reads; otherwise the pedal axis
        // must pass the threshold rule.
        return Input.GetButton(ACCELERATE_BUTTON) || (Input.GetAxis(ACCELERATION_AXIS_PEDAL) < PEDAL_THRASHHOLD && Input.GetAxis(ACCELERATION_AXIS_PEDAL) != 0f);
    }

    //************************************************
    //Car Movement Related Methods
    //************************************************
    public static bool MustBrake()
    {
        // Same rule as MustAccelerate with the brake button and axis, so braking and accelerating
        // can both be true in one frame.
        return Input.GetButton(BRAKE_BUTTON) || (Input.GetAxis(BRAKE_AXIS_PEDAL) < PEDAL_THRASHHOLD && Input.GetAxis(BRAKE_AXIS_PEDAL) != 0f);
    }

    //************************************************
    //Just Look Related Methods
    //************************************************
    public static bool MustCheckInsideMirror()
    {
        // True on every frame the button is held, not only on the press.
        return Input.GetButton(INSIDE_MIRROR_BUTTON);
    }

    //************************************************
    //Just Look Related Methods
    //************************************************
    public static bool MustCheckLeftMirror()
    {
        return Input.GetButton(LEFT_MIRROR_BUTTON);
    }

    //************************************************
    //Just Look Related Methods
    //************************************************
    public static bool MustCheckLeftWindow()
    {
        return Input.GetButton(LEFT_WINDOW_BUTTON);
    }

    //************************************************
    //Just Look Related Methods
    //************************************************
    public static bool MustCheckRightMirror()
    {
        return Input.GetButton(RIGHT_MIRROR_BUTTON);
    }

    //************************************************
    //Just Look Related Methods
    //************************************************
    public static bool MustCheckRightWindow()
    {
        return Input.GetButton(RIGHT_WINDOW_BUTTON);
    }

    //************************************************
    //Car Engine Related Methods
    //************************************************
    public static bool MustStartStopEngine()
    {
        // True only in the frame the button goes down, so holding it does not toggle the engine
        // again each frame.
        return Input.GetButtonDown(ENGINE_START_STOP_BUTTON);
    }

    //************************************************
    //Car Engine Related Methods
    //************************************************
    public static bool MustSwitchEngineModeBackwards()
    {
        return Input.GetButtonDown(ENGINE_MODE_BACKWARDS_BUTTON);
    }

    //************************************************
    //Car Engine Related Methods
    //************************************************
    public static bool MustSwitchEngineModeDrive()
    {
        return Input.GetButtonDown(ENGINE_MODE_DRIVE_BUTTON);
    }

    //************************************************
    //Car Engine Related Methods
    //************************************************
    public static bool MustSwitchEngineModePark()
    {
        return Input.GetButtonDown(ENGINE_MODE_PARK_BUTTON);
    }

    //*****************************************
    //Hand-Brake Related Methods
    //*****************************************
    public static bool MustSwitchHandBrake()
    {
        // One handbrake toggle per press, as with the engine.
        return Input.GetButtonDown(HANDBRAKE_BUTTON);
    }

    //*****************
    //Turn-Left Button
    //*****************
    public static bool MustSwitchLeftBlinker()
    {
        return Input.GetButtonDown(LEFT_BLINKER_BUTTON);
    }

    //*****************
    //Turn-Right Button
    //*****************
    public static bool MustSwitchRightBlinker()
    {
        return Input.GetButtonDown(RIGHT_BLINKER_BUTTON);
    }

    //************************************************
    //Car Movement Related Methods
    //************************************************
    public static bool MustTurnLeft()
    {
        // GetAxisRaw skips Unity's smoothing, so the wheel position is compared as it is: -0.3
        // turns left, -0.2 does not.
        return Input.GetButton(TURN_LEFT_BUTTON) || Input.GetAxisRaw(TURN_AXIS_WHEEL) < - STEERING_WHELL_THRASHHOLD;
    }

    //************************************************
    //Car Movement Related Methods
    //************************************************
    public static bool MustTurnRight()
    {
        // Mirror of MustTurnLeft: raw axis above 0.25, such as 0.3, or the keyboard button held.
        // The wheel cannot report both directions in one frame, but both buttons can be held.
        return Input.GetButton(TURN_RIGHT_BUTTON) || Input.GetAxisRaw(TURN_AXIS_WHEEL) > STEERING_WHELL_THRASHHOLD;
    }
}
