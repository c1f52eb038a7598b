/*
 * Trigger zone for one signal head of a TrafficLightController. An object with a
 * TrafficLigtSwitchEventHandler that enters is given the head number and stop point, registered
 * for switch events and told the current and previous colors at once. On exit it is reset and
 * unregistered. A Player leaving while that head shows red makes the tutor play the red-light
 * error.
 */
using UnityEngine;

[System.Serializable]
public class TLAreaSensorController : MonoBehaviour
{
    public int tlNumber = 1;
    public Vector3 carStopPoint;
    public TrafficLightController trafficLightController;
    protected TutorController tutor;

    void Start()
    {
        // Looks up the tutor once by tag. An object tagged Tutor must exist when Start runs.
        tutor = GameObject.FindWithTag("Tutor").GetComponent<TutorController>();
    }

    private void OnTriggerEnter(Collider other)
    {
        TrafficLigtSwitchEventHandler handler = other.GetComponent<TrafficLigtSwitchEventHandler>();
        if (handler != null)
        {
            // The number is set first because Switch only notifies handlers whose
            // trafficLightNumber matches the head.
            handler.trafficLightNumber = tlNumber;
            trafficLightController.AddTrafficLigtSwitchEventHandler(handler);
            handler.trafficLightStopPoint = carStopPoint;
            // A handler arriving mid-phase learns the colors now rather than at the next switch.
            handler.OnTrafficLightSwitch(trafficLightController.GetCurrentColor(tlNumber), trafficLightController.GetPreviousColor(tlNumber));
        }
    }

    private void OnTriggerExit(Collider other)
    {
        TrafficLigtSwitchEventHandler handler = other.GetComponent<TrafficLigtSwitchEventHandler>();
        if (handler != null)
        {
            // -1 matches no head, so the cleared handler is ignored even if it stays listed
            // elsewhere.
            handler.trafficLightNumber = -1;
            handler.trafficLightStopPoint = Vector3.zero;
            trafficLightController.RemoveTrafficLigtSwitchEventHandler(handler);
        }
        if (other.CompareTag("Player") && trafficLightController.GetCurrentColor(tlNumber) == TLColor.RED)
            tutor.PlayErrorMessage(TutorMessage.E_REDLIGHT);

    }
}
