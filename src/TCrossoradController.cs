/*
 * Regulates computer cars at a three-way junction watched by two main-road sensors and one
 * secondary-road sensor. When a tagged collider enters the trigger, OnTriggerEnter finds which
 * sensor's car list holds the car and checks its turn direction. If a conflicting main-road car is
 * within Config.CAR_FAR_FROM_CROSSROAD of its road's stop point, the car is stopped at its own
 * stop point and added to one of two waiting lists. Each OnCarLeft call starts a two-second
 * countdown in Update. When it ends, StartNextWaitingCar re-runs the same conflict tests and
 * releases at most one car, serving main-road waiters before secondary ones. Cars on main road 1
 * are never held here.
 */
using UnityEngine;
using System.Collections.Generic;


public class TCrossoradController : CrossroadController
{
    /// <summary>
    /// Seconds from the latest OnCarLeft call to the next release attempt; at 60 frames per second
    /// that is about 120 Update calls.
    /// </summary>
    protected const float PASSING_CAR_WAIT_DURATION = 2.0f;

    [SerializeField]
    protected TCAreaSensorController mainRoad1;  // TCAreaSensorControllers of the main roads must come before TCAreaSensorControllers of the secondary roads
    [SerializeField]
    protected TCAreaSensorController mainRoad2;  // TCAreaSensorControllers of the main roads must come before TCAreaSensorControllers of the secondary roads
    [SerializeField]
    protected TCAreaSensorController secondaryRoad;

    /// <summary>
    /// Each point is where a held car stops, and also the reference for the distance checks: a
    /// road's car counts as near only when strictly closer than Config.CAR_FAR_FROM_CROSSROAD to
    /// that road's point.
    /// </summary>
    [SerializeField]
    protected Vector3 mainRoad1StopPoint;
    [SerializeField]
    protected Vector3 mainRoad2StopPoint;
    [SerializeField]
    protected Vector3 secondaryRoadStopPoint;

    /// <summary>
    /// Only left-turning main road 2 cars are added here, in OnTriggerEnter; release always takes
    /// the car at index 0, so the list is served in arrival order.
    /// </summary>
    protected List<Car> mainRoadWaitingCarsList;
    /// <summary>
    /// Secondary-road cars held on entry, in arrival order; only the car at index 0 is ever tested
    /// for release.
    /// </summary>
    protected List<Car> secondaryRoadWaitingCarsList;
    /// <summary>
    /// True while a release countdown runs; OnCarLeft sets it and Update clears it when the
    /// countdown ends.
    /// </summary>
    protected bool waitingForPassingCar;
    protected float waitingTimer;

    // Start is called before the first frame update
    void Start()
    {
        mainRoadWaitingCarsList = new List<Car>();
        secondaryRoadWaitingCarsList = new List<Car>();
    }

    // Update is called once per frame
    void Update()
    {
        if(waitingForPassingCar)
        {
            waitingTimer += Time.deltaTime;
            // The flag is cleared before StartNextWaitingCar runs, so each countdown gives exactly
            // one release attempt; a car still held afterwards waits for the next OnCarLeft.
            if (waitingTimer >= PASSING_CAR_WAIT_DURATION)
            {
                waitingTimer = 0.0f;
                waitingForPassingCar = false;
                StartNextWaitingCar();
            }
        }
    }


    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Car") || other.CompareTag("Player"))
        {
            Car car = other.GetComponent<Car>();

            if (debug)
            {
                Debug.Log(name + " OnTriggerEnter() Entering car is " + car.GetName());
            }

            // Now let's check if the car is from a secondary road
            if (secondaryRoad.GetCarList().Contains(car))
            {
                if (debug)
                {
                    Debug.Log(name + " OnTriggerEnter() The car " + car.GetName() + " belongs to secondary road");
                }
                // A right-turning secondary car is held only by a main road 1 car going FORWARD
                // near its stop point; main road 2 traffic is not tested for it.
                if (car.GetTurnDirection() == Direction.RIGHT)
                {
                    if (debug)
                    {
                        Debug.Log(name + " OnTriggerEnter() Secondary road car " + car.GetName() + " turns right");
                    }
                    if (CheckForMainRoad1CarGoingStraight())
                    {
                        car.StopByPoint(secondaryRoadStopPoint);
                        secondaryRoadWaitingCarsList.Add(car);
                        if (debug)
                        {
                            Debug.Log(name + " OnTriggerEnter()  Secondary road car " + car.GetName() + " must wait");
                        }
                    }
                    else
                    {
                        if (debug)
                        {
                            Debug.Log(name + " OnTriggerEnter()  Secondary road car " + car.GetName() + " must not wait");
                        }
                    }
                }
                else
                {
                    if (debug)
                    {
                        Debug.Log(name + " OnTriggerEnter()  Secondary road car " + car.GetName() + " turns left");
                    }
                    // Every non-RIGHT direction takes this branch, not only LEFT. Such a car is
                    // held by a near straight-going main road 1 car, or by main road 2's leading
                    // car being near in any direction. Example: main road 1 empty and main road
                    // 2's first car inside the distance gives a hold.
                    if (CheckForMainRoad1CarGoingStraight() || ChecForAnyMainRoad2Car())
                    {
                        car.StopByPoint(secondaryRoadStopPoint);
                        secondaryRoadWaitingCarsList.Add(car);
                        if (debug)
                        {
                            Debug.Log(name + " OnTriggerEnter()  Secondary road car " + car.GetName() + " must wait");
                        }
                    }
                    else
                    {
                        if (debug)
                        {
                            Debug.Log(name + " OnTriggerEnter()  Secondary road car " + car.GetName() + " must not wait");
                        }
                    }
                }

            }
            else if (mainRoad2.GetCarList().Contains(car))
            {
                if (debug)
                {
                    Debug.Log(name + " OnTriggerEnter() The car " + car.GetName() + " belongs to main road 2");
                }
                // main road 2 cars that turn left must wait
                if (car.GetTurnDirection() == Direction.LEFT)
                {
                    // Main road 2 left-turners are held while main road 1's leading car is near.
                    // Main road 2 cars going any other way pass this trigger without being
                    // stopped.
                    if (ChecForAnyMainRoad1Car())
                    {
                        car.StopByPoint(mainRoad2StopPoint);
                        mainRoadWaitingCarsList.Add(car);
                        if (debug)
                        {
                            Debug.Log(name + " OnTriggerEnter() main road 2 car " + car.GetName() + " turns left and it must wait");
                        }
                    }
                    else
                    {
                        if (debug)
                        {
                            Debug.Log(name + " OnTriggerEnter() main road 2 car " + car.GetName() + " turns left and it must NOT wait");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Tests only the first car in main road 1's list, whatever its direction, and returns true
    /// when it is strictly closer than Config.CAR_FAR_FROM_CROSSROAD to mainRoad1StopPoint. A car
    /// at exactly that distance counts as far, and an empty list gives false.
    /// </summary>
    protected bool ChecForAnyMainRoad1Car()
    {
        if (mainRoad1.GetCarList().Count() > 0)
        {
            if (Vector3.Distance(mainRoad1.GetCarList().GetCarAt(0).GetPosition(), mainRoad1StopPoint) < Config.CAR_FAR_FROM_CROSSROAD)
            {
                if (debug)
                {
                    Debug.Log(name + " ChecForAnyMainRoad1Car()  MainRoad1 contains a car close enough");
                }
                return true;
            }
            else
            {
                if (debug)
                {
                    Debug.Log(name + " ChecForAnyMainRoad1Car()  MainRoad1 contains a car, but it is too far");
                }
            }
        }
        else
        {
            if (debug)
            {
                Debug.Log(name + " ChecForAnyMainRoad1Car()  MainRoad1 contains no car");
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as ChecForAnyMainRoad1Car, applied to main road 2's first car and
    /// mainRoad2StopPoint.
    /// </summary>
    protected bool ChecForAnyMainRoad2Car()
    {
        if (mainRoad2.GetCarList().Count() > 0)
        {
            if (Vector3.Distance(mainRoad2.GetCarList().GetCarAt(0).GetPosition(), mainRoad2StopPoint) < Config.CAR_FAR_FROM_CROSSROAD)
            {
                if (debug)
                {
                    Debug.Log(name + " ChecForAnyMainRoad2Car()  MainRoad2 contains a car close enough");
                }
                return true;
            }
            else
            {
                if (debug)
                {
                    Debug.Log(name + " ChecForAnyMainRoad2Car()  MainRoad2 contains a car, but it is too far");
                }
            }
        }
        else
        {
            if (debug)
            {
                Debug.Log(name + " ChecForAnyMainRoad2Car()  MainRoad2 contains no car");
            }
        }
        return false;
    }

    /// <summary>
    /// Unlike the two checks above, this scans every car in main road 1's list and returns true at
    /// the first one going FORWARD within distance. Turning cars and far straight-going cars let
    /// the scan continue. Example: a list of a near RIGHT car then a near FORWARD car returns true
    /// at index 1.
    /// </summary>
    protected bool CheckForMainRoad1CarGoingStraight()
    {
        for (int i = 0; i < mainRoad1.GetCarList().Count(); i++)
        {
            Car car = mainRoad1.GetCarList().GetCarAt(i);
            Debug.Log(name + " CheckForMainRoad1CarGoingStraight(). " + car.GetName() + " goes " + car.GetTurnDirection());
            if (car.GetTurnDirection() == Direction.FORWARD)
            {
                if (Vector3.Distance(car.GetPosition(), mainRoad1StopPoint) < Config.CAR_FAR_FROM_CROSSROAD)
                {
                    if (debug)
                    {
                        Debug.Log(name + " CheckForMainRoad1CarGoingStraight()  MainRoad1 contains a car going straight and it is close enough");
                    }
                    return true;
                }
                else
                {
                    if (debug)
                    {
                        Debug.Log(name + " CheckForMainRoad1CarGoingStraight()  MainRoad1 contains a car going straight but it is too far");
                    }
                }
            }
        }

        Debug.Log(name + " CheckForMainRoad1CarGoingStraight(). Either no car in main road1 or they are too far or they turn right");
        return false;
    }



    /// <summary>
    /// Runs once per finished countdown. While mainRoadWaitingCarsList is non-empty, secondary cars
    /// are not looked at, even if the main-road car is held again. A held car stays at index 0, and
    /// nothing retries until OnCarLeft starts another countdown.
    /// </summary>
    protected void StartNextWaitingCar()
    {
        if (mainRoadWaitingCarsList.Count > 0)
        {
            // The waiting main-road car is re-tested with the same check that held it on entry,
            // using main road 1's current first car.
            if (!ChecForAnyMainRoad1Car())
            {
                Car car = mainRoadWaitingCarsList[0];
                mainRoadWaitingCarsList.Remove(car);
                car.StartMoving();
                if (debug)
                {
                    Debug.Log(name + " StartNextWaitingCar()  Main Road contains a waiting car " + car.GetName() + ". The car starts moving");
                }
            }
            else
            {
                if (debug)
                {
                    Debug.Log(name + " StartNextWaitingCar()  Main Road contains a waiting car " + mainRoadWaitingCarsList[0].GetName() + ". It must wait for another car");
                }
            }
        }
        else
        {
            if (debug)
            {
                Debug.Log(name + " StartNextWaitingCar()  Main Road does not contain a waiting car ");
            }
            if (secondaryRoadWaitingCarsList.Count > 0)
            {
                Car secondaryRoadCar = secondaryRoadWaitingCarsList[0];
                // The release test repeats the entry test for this car's direction against the
                // current positions of main-road cars.
                if (secondaryRoadCar.GetTurnDirection() == Direction.RIGHT)
                {
                    if (!CheckForMainRoad1CarGoingStraight())
                    {
                        secondaryRoadWaitingCarsList.Remove(secondaryRoadCar);
                        secondaryRoadCar.StartMoving();
                        if (debug)
                        {
                            Debug.Log(name + " StartNextWaitingCar()  Secondary Road contains a waiting car turning right " + secondaryRoadCar.GetName() + " It starts moving.");
                        }
                    }
                    else
                    {
                        if (debug)
                        {
                            Debug.Log(name + " StartNextWaitingCar()  Secondary Road contains a waiting car  turning right" + secondaryRoadCar.GetName() + " It waits for another car.");
                        }
                    }
                }
                else
                {
                    // As on entry, any non-RIGHT direction needs both main road 1 clear of near
                    // straight-going cars and main road 2's first car not near.
                    if (!CheckForMainRoad1CarGoingStraight() && !ChecForAnyMainRoad2Car())
                    {
                        secondaryRoadWaitingCarsList.Remove(secondaryRoadCar);
                        secondaryRoadCar.StartMoving();
                        if (debug)
                        {
                            Debug.Log(name + " StartNextWaitingCar()  Secondary Road contains a waiting car turning left " + secondaryRoadCar.GetName() + " It starts moving.");
                        }
                    }
                    else
                    {
                        if (debug)
                        {
                            Debug.Log(name + " StartNextWaitingCar()  Secondary Road contains a waiting car  turning left" + secondaryRoadCar.GetName() + " It waits for another car.");
                        }
                    }
                }
            }

        }
    }

    public override void OnCarLeft(Car car)
    {
        if (debug)
        {
            Debug.Log(name + " OnCarLeft (" + car.GetName() + ")");
        }
        // Resetting the timer on every call makes the release happen two seconds after the last
        // car left. Calls at t=0 and t=1.5 give a single attempt at t=3.5, not two.
        waitingForPassingCar = true;
        waitingTimer = 0.0f;
    }





}
