using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds computer cars that reach the junction trigger, then releases them one group at a time,
/// PASSING_CAR_WAIT_DURATION seconds after a car reports it has left, or after a stop-road car
/// stops while the priority roads are empty and no release is pending.
/// </summary>
public class StopSignCrossoradController : CrossroadController
{

    /// <summary>
    /// Seconds between a car leaving and the next waiting car being released.
    /// </summary>
    protected const float PASSING_CAR_WAIT_DURATION = 2.0f;

    [SerializeField]
    protected TCAreaSensorController priorityRoad1;  // TCAreaSensorControllers of the priority roads must come before TCAreaSensorControllers of the stop roads
    [SerializeField]
    protected TCAreaSensorController priorityRoad2;  // TCAreaSensorControllers of the priority roads must come before TCAreaSensorControllers of the stop roads
    [SerializeField]
    protected TCAreaSensorController stopRoad1;
    [SerializeField]
    protected TCAreaSensorController stopRoad2;

    public Vector3 priorityRoad1StopPoint;
    public Vector3 priorityRoad2StopPoint;
    public Vector3 stopRoad1StopPoint;
    public Vector3 stopRoad2StopPoint;

    /// <summary>
    /// Priority-road cars waiting to turn left. They are always released before any stop-road car.
    /// </summary>
    protected List<Car> priorityRoadWaitingCarsList;
    protected List<Car> stopRoadWaitingCarsList;
    /// <summary>
    /// Set by OnCarLeft or OnCarStop and cleared by Update. Nothing is released again until
    /// another car leaves or stops.
    /// </summary>
    protected bool waitingForPassingCar;
    protected float waitingTimer;
    
   
    void Start()
    {
        priorityRoadWaitingCarsList = new List<Car>();
        stopRoadWaitingCarsList = new List<Car>();
    }


    void Update()
    {
        if (waitingForPassingCar)
        {
            // The delay is measured in game time. At 60 fps with a 2.0 s delay, about 120 frames
            // pass before the release.
            waitingTimer += Time.deltaTime;
            if(waitingTimer >= PASSING_CAR_WAIT_DURATION)
            {
                waitingTimer = 0.0f;
                waitingForPassingCar = false;
                // Only one release happens per car that left or stopped. Cars still queued
                // afterwards wait for the next OnCarLeft.
                StartNextWaitingCar();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Car") || other.CompareTag("Player"))
        {
            // Assumes every collider tagged "Car" or "Player" carries a Car component.
            Car car = other.GetComponent<Car>();
            // First, let's check if the entering car is going left from the first priority road
            if ( priorityRoad1.GetCarList().Contains(car) &&
                 car.GetTurnDirection() == Direction.LEFT &&
                 !priorityRoad2.GetCarList().IsEmpty() )
            {
                // Only the first car on priority road 2 is checked. A left turner from road 1 is
                // held only if that car is within 100 units of road 2's stop point.
                Car priorityRoad2Car = priorityRoad2.GetCarList().GetCarAt(0);
                if ( Vector3.Distance(priorityRoad2Car.GetPosition(), priorityRoad2StopPoint) < Config.CAR_FAR_FROM_CROSSROAD )
                {
                    car.StopByPoint(priorityRoad1StopPoint);
                    priorityRoadWaitingCarsList.Add(car);
                }
            }

            // Now let's check if the car is from a stop road
            if ( stopRoad1.GetCarList().Contains(car) )
            {
                car.StopByPoint(stopRoad1StopPoint);
                stopRoadWaitingCarsList.Add(car);
            }
            else if ( stopRoad2.GetCarList().Contains(car) )
            {
                car.StopByPoint(stopRoad2StopPoint);
                stopRoadWaitingCarsList.Add(car);
            }

        }
    }

    protected void StartNextWaitingCar()
    {
        // if there is a car in the waitingCar of the first priority road
        if(priorityRoadWaitingCarsList.Count > 0)
        {
            Car car = priorityRoadWaitingCarsList[0];
            priorityRoadWaitingCarsList.Remove(car);
            car.StartMoving();
        }
        else
        {
            // A single waiting stop-road car goes on its own, whatever its direction.
            if(stopRoadWaitingCarsList.Count == 1)
            {
                Car car = stopRoadWaitingCarsList[0];
                stopRoadWaitingCarsList.Remove(car);
                car.StartMoving();
            }
            else if(stopRoadWaitingCarsList.Count > 1)
            {
                Car car0 = stopRoadWaitingCarsList[0];
                Car car1 = stopRoadWaitingCarsList[1];

                // Both cars in stopRoadWaitingCarsList are going left. Only one can be permitted to go first
                if ( car0.GetTurnDirection() == Direction.LEFT && car1.GetTurnDirection() == Direction.LEFT )
                {
                    stopRoadWaitingCarsList.Remove(car0);
                    car0.StartMoving();
                }
                else
                {
                    // A car that is not turning left is released. A left turner stays at index 0
                    // for the next release. If neither car turns left, both go together.
                    if ( car0.GetTurnDirection() != Direction.LEFT ) // then the first car is permitted to go
                    {
                        stopRoadWaitingCarsList.Remove(car0);
                        car0.StartMoving();
                    }
                    if (car1.GetTurnDirection() != Direction.LEFT) // then the second car is permitted to go
                    {
                        stopRoadWaitingCarsList.Remove(car1);
                        car1.StartMoving();
                    }
                }
            }
        }
    }


    public override void OnCarLeft(Car car)
    {
        // Restarting the timer here means several cars leaving in quick succession push the next
        // release back to 2 s after the last one.
        waitingForPassingCar = true;
        waitingTimer = 0.0f;
    }


    /// <summary>
    /// A stop-road car that stops with no car on either priority road and no release pending is
    /// released after the same delay, so a car alone at the junction does not wait forever.
    /// </summary>
    public override void OnCarStop(Car car)
    {
        if (stopRoadWaitingCarsList.Contains(car) && priorityRoadWaitingCarsList.Count == 0 && !waitingForPassingCar &&
            priorityRoad1.GetCarList().IsEmpty() && priorityRoad2.GetCarList().IsEmpty())
        {
            waitingForPassingCar = true;
            waitingTimer = 0.0f;
        }
    }


   

}
