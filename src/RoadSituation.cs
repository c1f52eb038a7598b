/// <summary>
/// What a car is reacting to: nothing, an upcoming stop, or a car ahead.
/// </summary>
public enum RoadSituation {
    IDLE,
    APPROACHING_STOP,
    APPROACHING_FRONT_CAR
}
