/*
 * Listener told when a traffic light changes color, carrying that light's number and stop point.
 */
using UnityEngine;

public interface TrafficLigtSwitchEventHandler
{
    int trafficLightNumber { get; set; }
    Vector3 trafficLightStopPoint { get; set; }

    void OnTrafficLightSwitch(TLColor newColor, TLColor prevColor);
}
