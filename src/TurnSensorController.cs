/*
 * Inspector data for the left, right and obligatory turns at a spot. Each turn has a possible
 * flag, an immediate-start flag, an uninterruptable flag, an angle, X and Y values and a start
 * distance. The spot also has an ignoring flag and left and right allowed flags. It has no logic,
 * so behaviour depends entirely on the code that reads these fields.
 */
using UnityEngine;

public class TurnSensorController : MonoBehaviour {
  // LEFT
  public bool leftTurnPossible = false;
  public bool leftTurnImmediateStart = false;
  public bool leftTurnUninterruptable = false;
  public float leftTurnAngle = 0.0f;
  public float leftTurnX = 0.0f;
  public float leftTurnY = 0.0f;
  public float startLeftTurnDist = 0.0f;

  // RIGHT
  public bool rightTurnPossible = false;
  public bool rightTurnImmediateStart = false;
  public bool rightTurnUninterruptable = false;
  public float rightTurnAngle = 0.0f;
  public float rightTurnX = 0.0f;
  public float rightTurnY = 0.0f;
  public float startRightTurnDist = 0.0f;

  // OBLIGATORY
  public bool obligatoryTurnPossible = false;
  public bool obligatoryTurnImmediateStart = false;
  public bool obligatoryTurnUninterruptable = false;
  public float obligatoryTurnAngle = 0.0f;
  public float obligatoryTurnX = 0.0f;
  public float obligatoryTurnY = 0.0f;
  public float startObligatoryTurnDist = 0.0f;

  public bool ignoringPossible = true;

  public bool leftTurnAllowed = true;
  public bool rightTurnAllowed = true;
}
