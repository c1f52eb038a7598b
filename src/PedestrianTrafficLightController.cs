/*
 * Gives pedestrians the color of the pedestrian head on the TrafficLightController of the same
 * object, plus a waypoint.
 */
using UnityEngine;

public class PedestrianTrafficLightController : MonoBehaviour
{
    public Transform wayPoint;
    protected TrafficLightController tlController;

    private void Awake()
    {
        tlController = GetComponent<TrafficLightController>();
    }

    public TLColor GetCurrentColor()
    {
        return tlController.GetCurrentColor(tlController.pedestrianTLNumber);
    }
}
