/*
 * Gathers the tag strings that code compares with Unity GameObject tags, as Utils does with
 * FindGameObjectWithTag and CompareTag. Each value must equal a tag defined in the project
 * exactly, or lookups by it fail.
 */
using System;

public class Tags
{
    public const String BUILDING = "Building";
    public const String CAR = "Car";
    public const String CHANGE_LINE_SENSOR = "ChangeLineSensor";
    public const String CHANGE_VAR_VALUE_SENSOR = "ChangeVarValueSensor";
    public const String CROSSROAD_CONTROLLER = "CrossroadController";
    public const String GAME_CONTROLLER = "GameController";
    public const String PEDESTRIAN = "Pedestrian";
    public const String PLAYER = "Player";
    public const String STOP_SIGN_SENSOR = "StopSignSensor";
    public const String TRAFFIC_LIGHT = "TrafficLight";
    public const String TRAM = "Tram";
    public const String TRAM_PART = "Tram Part";
    public const String TRAM_STOP_SENSOR = "TramStopSensor";
    public const String TRAM_TURN_SENSOR = "TramTurnSensor";
    public const String TURN_SENSOR = "TurnSensor";
    public const String TUTOR = "Tutor";
    public const String WAY_POINT = "WayPoint";

    /// <summary>
    /// Holds no state; use the constants directly.
    /// </summary>
    public Tags()
    {
    }
}
