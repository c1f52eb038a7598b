/*
 * Holds an ordered list of waypoint transforms, with hidden display mode and start/end indices
 * kept alongside.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIWaypointNetwork : MonoBehaviour {

	[HideInInspector]
	public PathDisplayMode DisplayMode = PathDisplayMode.Connections;
	[HideInInspector]
	public int UIStart = 0;
	[HideInInspector]
	public int UIEnd = 0;
	public List<Transform> Waypoints = new List<Transform>();

}
