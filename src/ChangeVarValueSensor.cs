/*
 * A data-only component pairing a chosen Variable with a float value for other code to read.
 */
using UnityEngine;

public class ChangeVarValueSensor : MonoBehaviour
{
    public enum Variable
    {
        ChangeLineDist,
        MaxEngineForce
    }

    public ChangeVarValueSensor.Variable variable;
    public float value;
}
