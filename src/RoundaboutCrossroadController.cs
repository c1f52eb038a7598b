/*
 * Holds back cars on each of four roads while that road's roundabout area is occupied. Road
 * sensors call OnCarEnter and OnCarExit to keep approachingCarListList. Area sensors call
 * OnCarAreaEnter and OnCarAreaExit. When an area gains a car, the approaching cars stop at queued
 * stop points and join the pending list. When it empties, the first pending car resumes. Start
 * creates four lists, so road indexes run 0 to 3.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoundaboutCrossroadController : MonoBehaviour {
  [SerializeField]
  protected bool debug;
  [SerializeField]
  protected Vector3[] roadStopPoint;
  [SerializeField]
  protected RoundaboutAreaSensorController[] areaList;

  /// <summary>
  /// Per road, the cars between entering and leaving that road's sensor.
  /// </summary>
  protected List<Car>[] approachingCarListList;

  // List of cars which are waiting for inside roundabout
  protected List<Car>[] pendingCarListList;

  // List of cars which are inside the roudanbout
  protected List<Car>[] carListList;

  protected int GetNextIdx(int idx) {
    return idx == areaList.Length - 1 ? 0 : idx + 1;
  }

  /// <summary>
  /// Each pending car pushes the stop point back by one car slot, CARS_MIN_DIST plus
  /// CAR_AVERAGE_LENGTH, along the road's axis. Example: two cars pending on road 0 gives z plus
  /// twice that sum. Callers compute the point before adding the car, so the count excludes it.
  /// </summary>
  protected Vector3 GetStopPoint(int roadIdx) {
    if (pendingCarListList[roadIdx].Count == 0) {
      return roadStopPoint[roadIdx];
    }
    float distance = pendingCarListList[roadIdx].Count * (Config.CARS_MIN_DIST + Config.CAR_AVERAGE_LENGTH);
    Vector3 stopPoint;
    switch (roadIdx) {
      case 0:  // RIGHT to LEFT
        stopPoint = new Vector3(roadStopPoint[0].x, roadStopPoint[0].y, roadStopPoint[0].z + distance);
        break;
      case 1:  // UP to DOWN
        stopPoint = new Vector3(roadStopPoint[1].x - distance, roadStopPoint[1].y, roadStopPoint[1].z);
        break;
      case 2:  // LEFT to RIGHT
        stopPoint = new Vector3(roadStopPoint[2].x, roadStopPoint[2].y, roadStopPoint[2].z - distance);
        break;
      default:  // DOWN to UP
        stopPoint = new Vector3(roadStopPoint[3].x + distance, roadStopPoint[3].y, roadStopPoint[3].z);
        break;
    }
    return stopPoint;
  }

  public void OnCarAreaEnter(int index, Car car) {
    // insert all approaching car In pendingList
    for (int i=0; i < approachingCarListList[index].Count; i++) {
      Car approachingCar = approachingCarListList[index][i];
      if (!pendingCarListList[index].Contains(approachingCar)) {
        approachingCar.StopByPoint(GetStopPoint(index));
        pendingCarListList[index].Add(approachingCar);
      }
    }
  }

  public void OnCarAreaExit(int index, Car car) {
    // Resumes only when the area is fully empty and only one car per exit event, so the rest wait
    // for further exits.
    if (pendingCarListList[index].Count > 0 && areaList[index].IsEmpty()) {
      // Resume first car
      pendingCarListList[index][0].StartMoving();
      pendingCarListList[index].RemoveAt(0);
    }
  }

  public void OnCarEnter(int roadIdx, Car car) {
    approachingCarListList[roadIdx].Add(car);
    // A car arriving while the area is occupied is stopped at once at the end of the queue.
    if (!areaList[roadIdx].IsEmpty()) {
      car.StopByPoint(GetStopPoint(roadIdx));
      pendingCarListList[roadIdx].Add(car);
    }
  }

  public void OnCarExit(int roadIdx, Car car) {
    approachingCarListList[roadIdx].Remove(car);
  }

  // Start is called before the first frame update
  void Start() {
    pendingCarListList = new List<Car>[] {  new List<Car>(), new List<Car>(), new List<Car>(), new List<Car>() };
    approachingCarListList = new List<Car>[] {  new List<Car>(), new List<Car>(), new List<Car>(), new List<Car>() };
  }

  // Update is called once per frame
  void Update() {

  }
}
