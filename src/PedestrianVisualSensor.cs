/*
 * When a collider tagged Tram enters this trigger, hands that tram to the pedestrian and sends the
 * pedestrian back toward its current waypoint.
 */
using UnityEngine;

public class PedestrianVisualSensor : MonoBehaviour
{

    [SerializeField] private PedestrianWaitAndWalk _pedestrian;
    [SerializeField] private TramController _tram;

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Tram"))
        {
            _tram = other.GetComponent<TramController>();
            // false keeps the waypoint index, so this only re-enables the agent and resets its
            // destination.
            _pedestrian.SetNextDestination(false);
            _pedestrian.tram = _tram;
            
        }
    }
}
