/*
 * Common contract for vehicles in traffic: getters for position, heading, size and engine force
 * limit, and callbacks by which traffic logic links a car to neighbouring cars and tells it when
 * to start or stop.
 */
using UnityEngine;

public interface Car
{
    Vector3 GetForward();
    float GetLength();
    string GetName();
    Vector3 GetPosition();
    float GetCurrentEngineForceLimit();
    Movement GetMovement();
    Direction GetTurnDirection();

    void OnFrontCarAccelerate();
    void OnFrontCarDecelerate();
    void OnFrontCarStop(Vector3 stopPoint, float carLength);
    void SetAdjacentLaneCarList(CarList adjacentLaneCarList);
    void SetFrontCar(Car car);
    void SetRearCar(Car car);
    void SetRoadDirection(RoadDirection roadDirection);
    void StartMoving();
    void StopByPoint(Vector3 stopPoint);
}
