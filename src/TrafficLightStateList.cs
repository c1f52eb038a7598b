/*
 * An asset holding an ordered cycle of intersection phases. Each phase has a duration, a color for
 * each of six car heads and a color for each of two pedestrian groups.
 * TrafficLightSwitchController steps through them in order.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Driver 3D/Traffic Light State List")]
public class TrafficLightStateList : ScriptableObject
{
    [SerializeField] private TrafficLightState[] _stateList;

    public TrafficLightState[] list
    { 
        get
        {
            return _stateList;
        }
    }

    [System.Serializable]
    public struct TrafficLightState
    {
        /// <summary>
        /// Phase length in seconds, counted down by TrafficLightSwitchController while it is
        /// active.
        /// </summary>
        public float duration;

        public TLColor car_1;
        public TLColor car_2;
        public TLColor car_3;
        public TLColor car_4;
        public TLColor car_5;
        public TLColor car_6;

        public TLColor pedestrian_1_3;
        public TLColor pedestrian_2_4;
    }
}
