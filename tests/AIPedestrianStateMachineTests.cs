/*
 * Checks how the AI pedestrian's state machine turns what its trigger sphere senses into a visual
 * threat, and how it feeds its animator. Each test builds one scene through Scene, steps it with
 * Host.Run, reads the walker's threat, animator parameters or private counters, and requires
 * Host.Errors to stay empty.
 */
using UnityEngine;
using UnityEngine.AI;
using Xunit;

public class AIPedestrianStateMachineTests : Lesson
{
    AIPedestrianStateMachine walker;
    GameObject player;

    /// <summary>
    /// The AI pedestrian at the origin facing +z: its sensor sphere (radius 10) and head at eye
    /// height, the head a body part in the line of sight; the player's car at this position.
    /// </summary>
    void Scene(Vector3 playerPosition, bool wall = false, float sight = 1f)
    {
        Host.DefineLayer(8, "Player");
        Host.DefineLayer(9, "AI Body Part");
        Host.Build(() =>
        {
            Object("Game Scene Manager").AddComponent<GameSceneManager>();
            GameObject obj = Object("AI Pedestrian");
            obj.AddComponent<NavMeshAgent>();
            RootMotionConfigurator rootMotion = ScriptableObject.CreateInstance<RootMotionConfigurator>();
            // These are distinct amounts, 1 for position and 2 for rotation, so the last test can
            // tell which of the walker's two counters each one reached.
            Host.Set(rootMotion, "_rootPosition", 1);
            Host.Set(rootMotion, "_rootRotation", 2);
            Host.AddBehaviour(obj.AddComponent<Animator>(), rootMotion);
            SphereCollider sensor = Object("Sensor", "Untagged", new Vector3(0f, 1.5f, 0f), obj.transform).AddComponent<SphereCollider>();
            sensor.radius = 10f;
            sensor.isTrigger = true;
            sensor.gameObject.AddComponent<AISensor>();
            // The head box spans z 0.35 to 0.65 on the straight line from the sensor to a player
            // ahead, so a sight ray meets it first. The first test requires that this body part of
            // the walker's own not hide the player.
            GameObject head = Object("Head", "Untagged", new Vector3(0f, 1.5f, 0.5f), obj.transform);
            head.layer = 9;
            head.AddComponent<Rigidbody>();
            Box(head, new Vector3(0.3f, 0.3f, 0.3f), false);
            walker = Add<AIPedestrianStateMachine>(obj, "_sensorTrigger", sensor, "_sight", sight);
            obj.AddComponent<AIPedestrianStateIdle>();
            player = Object("Player Car", "Player", playerPosition);
            player.layer = 8;
            Box(player, new Vector3(1.8f, 1.5f, 4.6f), false);
            if (wall)
            {
                // The wall spans x -2 to 2 and z 1.9 to 2.1, so it crosses the line from the
                // sensor to a player straight ahead at z 6.
                Box(Object("Wall", "Building", new Vector3(0f, 1.5f, 2f)), new Vector3(4f, 4f, 0.2f), false);
            }
        });
    }

    object Parameter(string name)
    {
        return walker.GetComponent<Animator>().parameters[Animator.StringToHash(name)];
    }

    [Fact]
    public void PlayerInSightPastTheWalkersOwnHeadBecomesTheVisualThreat()
    {
        Scene(new Vector3(0f, 1.5f, 6f));
        Host.Run(1);

        Assert.Equal(AITargetType.Visual_Player, walker.VisualThreat.type);
        Assert.Equal(player.GetComponent<Collider>(), walker.VisualThreat.collider);
        // 6 is the distance from the sensor at (0, 1.5, 0) to the player's centre at (0, 1.5, 6),
        // not to the near face of its 4.6-long box at z 3.7.
        Assert.Equal(6f, walker.VisualThreat.distance);
        Assert.Equal(3.5f, Parameter("Speed"));
        Assert.Equal(0, Parameter("Seeking"));
        Assert.Empty(Host.Errors);
    }

    [Theory]
    [InlineData(3.857f, 4.596f, false, 1f)]
    [InlineData(0f, 6f, true, 1f)]
    [InlineData(0f, 9f, false, 0.5f)]
    public void PlayerOutsideHalfTheFieldOfViewBehindAWallOrBeyondSightIsNoThreat(float x, float z, bool wall, float sight)
    {
        Scene(new Vector3(x, 1.5f, z), wall, sight);
        Host.Run(2);

        Assert.Equal(AITargetType.None, walker.VisualThreat.type);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void OnlyACloserSightingRefreshesTheThreat()
    {
        Scene(new Vector3(0f, 1.5f, 8f));
        Host.Run(1);
        player.transform.position = new Vector3(0f, 1.5f, 5f);
        Host.Run(1);
        Assert.Equal(5f, walker.VisualThreat.distance);

        // Moving back out to 7 leaves the stored 5, so a farther sighting does not replace a
        // nearer one.
        player.transform.position = new Vector3(0f, 1.5f, 7f);
        Host.Run(1);
        Assert.Equal(5f, walker.VisualThreat.distance);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void AnimatorGetsTheAgentsSpeedEachFrameAndRootMotionRequestsNetToZero()
    {
        Scene(new Vector3(0f, 1.5f, 20f));
        Host.Run(1);
        walker.speed = 1.2f;
        Host.Run(1);
        Assert.Equal(1.2f, Parameter("Speed"));

        RootMotionConfigurator rootMotion = walker.GetComponent<Animator>().GetBehaviours<RootMotionConfigurator>()[0];
        // Entering the state by hand adds the configured 1 and 2 to the walker's counters, and the
        // matching exit below must take both back to 0.
        rootMotion.OnStateEnter(walker.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
        Assert.Equal(1, Get(walker, "_rootPositionRefCount"));
        Assert.Equal(2, Get(walker, "_rootRotationRefCount"));
        rootMotion.OnStateExit(walker.GetComponent<Animator>(), new AnimatorStateInfo(), 0);
        Assert.Equal(0, Get(walker, "_rootPositionRefCount"));
        Assert.Equal(0, Get(walker, "_rootRotationRefCount"));
        Assert.Empty(Host.Errors);
    }
}
