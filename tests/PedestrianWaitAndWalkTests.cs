/*
 * Follows a passenger that uses a waypoint network of two points: Wait on the ground at the stop,
 * and Aboard, which is a child of the tram. A trigger sphere of radius 20 around the passenger
 * holds the visual sensor. The test expects the passenger to stay put at first, then walk to Wait,
 * unparented and with TurnLeft set. Once the tram's doors open, the passenger is expected to ride
 * as a child of the tram at the Aboard point, and to be destroyed once the doors close.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PedestrianWaitAndWalkTests : Lesson
{
    [Fact]
    public void PassengerSeesTheTramWaitsAtItsStopBoardsWhileTheDoorsAreOpenAndIsGoneWhenTheyClose()
    {
        TramController tram = null;
        PedestrianWaitAndWalk passenger = null;
        Host.Build(() =>
        {
            Game();
            tram = Tram(Vector3.zero, "start", true);
            // The tram starts at the origin and should halt at the stop point (0,50), near the
            // passenger waiting at z 50.
            Add<TramStopSensor>(Sensor("Tram Stop", "TramStopSensor", new Vector3(0f, 0f, 40f)), "stopPoint", new Vector2(0f, 50f));
            AIWaypointNetwork network = Object("Waypoints").AddComponent<AIWaypointNetwork>();
            // Aboard sits at a local offset of (1,0,0) under the tram, so it moves with the tram,
            // while Wait stays fixed in the world.
            network.Waypoints = new List<Transform> { Object("Wait", position: new Vector3(3f, 0f, 50f)).transform, Object("Aboard", "Untagged", new Vector3(1f, 0f, 0f), tram.transform).transform };
            GameObject obj = Object("Passenger", "Pedestrian", new Vector3(6f, 0f, 50f));
            obj.AddComponent<Animator>();
            passenger = Add<PedestrianWaitAndWalk>(obj, "_waypointNetwork", network);
            // No agent is added to the object here, so the one read here comes with the script.
            // Its 0.1 stopping distance matches the 0.1 distance checks below.
            obj.GetComponent<NavMeshAgent>().stoppingDistance = 0.1f;
            GameObject sensor = Object("Visual Sensor", "Untagged", obj.transform.position, obj.transform);
            sensor.AddComponent<SphereCollider>().radius = 20f;
            sensor.GetComponent<SphereCollider>().isTrigger = true;
            Add<PedestrianVisualSensor>(sensor, "_pedestrian", passenger);
        });
        Host.Run(300);
        // Exact equality means the passenger has not moved at all in the first 300 frames.
        Assert.Equal(new Vector3(6f, 0f, 50f), passenger.transform.position);

        Host.Run(270);
        Assert.True(Vector3.Distance(new Vector3(3f, 0f, 50f), passenger.transform.position) < 0.1f);
        Assert.Null(passenger.transform.parent);
        Assert.Equal(true, passenger.GetComponent<Animator>().parameters[Animator.StringToHash("TurnLeft")]);

        Host.Run(150);
        Assert.True(tram.areDoorsOpen);
        Assert.Equal(tram.transform, passenger.transform.parent);
        // Once aboard, the passenger stands 0.35 above the Aboard point.
        Assert.True(Vector3.Distance(tram.transform.position + new Vector3(1f, 0.35f, 0f), passenger.transform.position) < 0.1f);

        Host.Run(450);
        Assert.False(tram.areDoorsOpen);
        // Unity's overloaded equality makes a destroyed object compare equal to null.
        Assert.True(passenger == null);
        Assert.Empty(Host.Errors);
    }
}
