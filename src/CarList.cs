/*
 * Keeps the cars in one lane in a list sorted by position along roadDirection, and links each car
 * to its neighbours through SetFrontCar and SetRearCar. AddCar finds the insertion index with
 * isBehind, inserts the car and relinks its neighbours. RemoveCar closes the gap in the links.
 * GetNearestFrontCar and GetNearestRearCar use the same ordering to find the neighbours of any
 * position without changing the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarList {
  public bool debug = false;

  protected RoadDirection roadDirection;
  protected List<Car> carList;

  public CarList(RoadDirection roadDirection) {
    this.roadDirection = roadDirection;
    this.carList = new List<Car>();
  }

  public bool Contains(Car car) {
    return carList.Contains(car);
  }

  // Sort by distance to crossroad
  public void AddCar(Car car) {
    car.SetRoadDirection(roadDirection);
    int insertPosition = 0;
    // The list stays sorted so that isBehind(carList[i], carList[i+1]) holds. The scan stops at
    // the first car for which it fails. Example for DOWN with cars at z 2 and 5 and a new car at z
    // 4: isBehind(2,4) is true, so insertPosition is 1; isBehind(5,4) is false, so the scan stops,
    // giving [2,4,5].
    for (int i=0; i < carList.Count; i++) {
      // if car is behind the carList[i] then insertPosition = i + 1
      if (isBehind(carList[i].GetPosition(), car.GetPosition())) {
        insertPosition = i + 1;
      } else {
        break;
      }
    }
    carList.Insert(insertPosition, car);
    if (debug) {
      Debug.Log("CarList.AddCar: " + car);
    }

    // Lower indexes are treated as front cars. The car before the new one gets it as its rear car,
    // and the car after it gets it as its front car, so in the example the cars at 2 and 5 both
    // now point at 4.
    if (insertPosition > 0) {
      carList[insertPosition - 1].SetRearCar(car);
      car.SetFrontCar(carList[insertPosition - 1]);
    }
    if (insertPosition < carList.Count - 1) {
      carList[insertPosition + 1].SetFrontCar(car);
      car.SetRearCar(carList[insertPosition + 1]);
    }


  }

  public int Count() {
    return carList.Count;
  }

  public Car GetCarAt(int idx) {
    return carList[idx];
  }

  /// <summary>
  /// Returns the last car that comes before the position in list order, or null if the list is
  /// empty or no car qualifies.
  /// </summary>
  public Car GetNearestFrontCar(Vector3 carPosition) {
    Car frontCar = null;
    for (int i=0; i < carList.Count; i++) {
      if (isBehind(carList[i].GetPosition(), carPosition)) {
        frontCar = carList[i];
      } else {
        break;
      }
    }
    return frontCar;
  }

  /// <summary>
  /// Returns the first car that comes after the position in list order, or null if there is none.
  /// </summary>
  public Car GetNearestRearCar(Vector3 carPosition) {
    Car rearCar = null;
    for (int i=0; i < carList.Count; i++) {
      if (debug) {
        Debug.Log("CarList.GetNearestRearCar(): Car=" + carList[i] + "isBehind(" + carPosition + "," + carList[i].GetPosition() + ")");
      }
      if (isBehind(carPosition, carList[i].GetPosition())) {
        rearCar = carList[i];
        break;
      }
    }
    return rearCar;
  }

  public bool IsEmpty() {
    return carList.Count == 0;
  }

  /// <summary>
  /// The car must be in the list. Otherwise idx stays -1 and RemoveAt(-1) throws.
  /// </summary>
  public void RemoveCar(Car car) {
    int idx = -1;
    for (int i=0; i < carList.Count; i++) {
      if (carList[i] == car) {
        idx = i;
        break;
      }
    }

    carList.RemoveAt(idx);
    // After removal, idx points at the former successor. The predecessor gets that car as its rear
    // car, or null when the removed car was last.
    if (idx > 0) {
      carList[idx - 1].SetRearCar((idx < carList.Count) ? carList[idx] : null);
    }

    if (idx < carList.Count) {
      carList[idx].SetFrontCar((idx > 0) ? carList[idx - 1] : null);
    }
    if (debug) {
      Debug.Log("Removed car: " + car);
    }
  }

  // Returns true if pos1 is behind of pos2.
  protected bool isBehind(Vector3 pos1, Vector3 pos2) {
    // An unmatched direction leaves the result false, which makes AddCar insert at the front.
    bool isBehind = false;
    switch(roadDirection) {
      case RoadDirection.DOWN:
        isBehind = pos1.z < pos2.z;
        break;
      case RoadDirection.LEFT:
        isBehind = pos1.x < pos2.x;
        break;
      case RoadDirection.RIGTH:
        isBehind = pos1.x > pos2.x;
        break;
      case RoadDirection.UP:
        isBehind = pos1.z > pos2.z;
        break;
    }
    return isBehind;
  }
}
