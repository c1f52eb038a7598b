/*
 * Checks pedestrians that walk between their way points on a NavMeshAgent and play the walk clip
 * while they move. In the first test, each change of wayPointIdx is recorded, so the order in
 * which the points are reached can be checked, and a pedestrian with no way points must not walk.
 * The second test puts a pedestrian light at z 3 on the route of one pedestrian only. Red holds
 * that pedestrian short of the light while the other walks past. Pausing keeps it still even after
 * the light turns green, and resuming lets it go on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class PedestrianControllerTests : Lesson
{
    /// <summary>
    /// Builds a tagged pedestrian with idle and walk clips and an agent that stops within 0.5 of
    /// its target. It turns each position into a WayPoint object, and the pedestrian keeps those
    /// objects in the order given.
    /// </summary>
    static PedestrianController Pedestrian(Vector3 position, params Vector3[] wayPoints)
    {
        GameObject obj = Object("Pedestrian", "Pedestrian", position);
        Box(obj, new Vector3(0.5f, 1.8f, 0.5f), false);
        Host.AddClip(obj.AddComponent<Animation>(), "idle", 100f);
        Host.AddClip(obj.GetComponent<Animation>(), "walk", 100f);
        obj.AddComponent<NavMeshAgent>().stoppingDistance = 0.5f;
        Transform[] points = System.Array.ConvertAll(wayPoints, p => Object("Way Point", "WayPoint", p).transform);
        return Add<PedestrianController>(obj, "wayPoints", points);
    }

    /// <summary>
    /// Walking looks only at whether the walk clip is playing, not at whether the position changed.
    /// </summary>
    static bool Walking(PedestrianController pedestrian)
    {
        return pedestrian.GetComponent<Animation>()["walk"].playing;
    }

    [Fact]
    public void PedestrianWalksItsWayPointsInALoop()
    {
        PedestrianController pedestrian = null, standing = null;
        Host.Build(() =>
        {
            Game();
            pedestrian = Pedestrian(Vector3.zero, new Vector3(0f, 0f, 4f), new Vector3(4f, 0f, 4f), new Vector3(4f, 0f, 0f));
            standing = Pedestrian(new Vector3(-5f, 0f, 0f));
        });
        // Only changes are recorded, so repeated frames on the same target collapse. For example,
        // 0,1,2,0 means each point was reached in order and the index wrapped back to the first.
        List<int> targets = new List<int>();
        for (int i = 0; i < 420; i++)
        {
            Host.Frame();
            int target = (int)Get(pedestrian, "wayPointIdx");
            if (targets.Count == 0 || targets[targets.Count - 1] != target)
            {
                targets.Add(target);
            }
        }

        Assert.Equal(new[] { 0, 1, 2, 0 }, targets);
        Assert.True(Walking(pedestrian));
        // With index 0 again, the pedestrian is on its way from (4,0,0) back to (0,0,4), so x lies
        // between the two ends of that leg.
        Assert.InRange(pedestrian.transform.position.x, 0f, 3f);
        Assert.False(Walking(standing));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void PedestrianWaitsInItsLightsTriggerUntilGreenAndHoldsStillWhilePaused()
    {
        GameController game = null;
        PedestrianController waiting = null, passing = null;
        TrafficLightController light = null;
        Host.Build(() =>
        {
            game = Game();
            waiting = Pedestrian(Vector3.zero, new Vector3(0f, 0f, 8f));
            passing = Pedestrian(new Vector3(-1f, 0f, 0f), new Vector3(-1f, 0f, 8f));
            GameObject obj = Sensor("Pedestrian Light", "TrafficLight", new Vector3(0f, 0f, 3f));
            // The number 1 set here matches the light number passed to Switch below.
            light = Add<TrafficLightController>(obj, "pedestrianTLNumber", 1);
            // The light is tied to the way point of the waiting pedestrian only, so the passing
            // pedestrian, which has its own way point, is not held.
            Add<PedestrianTrafficLightController>(obj, "wayPoint", waiting.wayPoints[0]);
        });
        Host.Run(1);
        light.Switch(1, TLColor.RED);
        Host.Run(180);
        Vector3 stand = waiting.transform.position;
        // The pedestrian stands between z 2 and 2.5, just before the light at z 3 and well short
        // of its way point at z 8.
        Assert.InRange(stand.z, 2f, 2.5f);
        Assert.False(Walking(waiting));
        Assert.True(passing.transform.position.z > 5f);

        game.PauseGame();
        light.Switch(1, TLColor.GREEN);
        Host.Run(30);
        // Exact equality checks that a paused game moves the pedestrian not at all, even with the
        // light green.
        Assert.Equal(stand, waiting.transform.position);
        Assert.False(Walking(waiting));

        game.ResumeGame();
        Host.Run(60);
        Assert.True(waiting.transform.position.z > 3f);
        Assert.True(Walking(waiting));
        Assert.Empty(Host.Errors);
    }
}
