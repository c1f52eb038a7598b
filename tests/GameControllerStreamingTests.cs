using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameControllerStreamingTests : Lesson
{
    /// <summary>
    /// Needs the tagged GameController that Learner creates. The sensor is an 8 by 4 by 1 trigger
    /// box centred at z.
    /// </summary>
    static GameController SceneLoadSensor(float z, params object[] fields)
    {
        GameController game = GameObject.FindWithTag("GameController").GetComponent<GameController>();
        Host.Build(() => Host.Set(Add<SceneLoadSensorController>(Box(Object("Scene Load Sensor", position: new Vector3(0f, 0f, z)), new Vector3(8f, 4f, 1f), true).gameObject, fields), "gameController", game));
        return game;
    }

    static bool Loaded(string scene)
    {
        return SceneManager.GetSceneByName(scene).isLoaded;
    }

    [Fact]
    public void PlayerEnteringASensorLoadsItsPlaceScenesOneAtATimeThenUnloadsItsUnloadPlaceScenes()
    {
        PlayerController player = Learner(Vector3.zero, Sequence(ScoreEventSequenceType.Start, new ScoreEvent[0]));
        GameController game = SceneLoadSensor(0f, "loadScenePlace", SceneLoadPlace.FIRST_CROSSROAD, "unloadScenePlace", SceneLoadPlace.STOP_SIGN);
        Slider slider = (Slider)Get(game, "progressSlider");
        Canvas panel = (Canvas)Get(game, "sceneLoadMessagePanel");

        // The slider counts finished steps out of 7, giving 3f / 7f after four frames. The panel
        // stays up until the slider reaches 1.
        Host.Run(4);
        Assert.True(panel.enabled);
        Assert.Equal(3f / 7f, slider.value, 3);
        // Sim2_H2V6 is loaded mid-way yet unloaded at the end, so unloading runs after the
        // loading.
        Assert.True(Loaded("Sim2_H2V6"));
        Assert.False(Loaded("Sim2_H3V3_01"));

        Host.Run(20);
        Assert.Equal(1f, slider.value);
        Assert.False(panel.enabled);
        Assert.All(new[] { "Sim2_H2V3_01", "Sim2_H3V3_01", "Sim2_V3_02", "Sim2_H2V5" }, scene => Assert.True(Loaded(scene)));
        Assert.All(new[] { "Sim2_H1V2_01", "Sim2_H2", "Sim2_H2V6", "Sim2_H2V3_02" }, scene => Assert.False(Loaded(scene)));
        Assert.True(player); // scenes are added, not swapped in
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void ForceToStopStopsAMovingPlayerUntilItStandsAndItsScenesAreLoadedThenReleasesIt()
    {
        PlayerController player = Learner(Vector3.zero, Sequence(ScoreEventSequenceType.Start, new ScoreEvent[0]));
        SceneLoadSensor(4f, "loadScenePlace", SceneLoadPlace.ROUNDABOUT, "forceToStop", true);
        ReadyToDrive();

        float stoppedAt = -1f;
        // Ends once the player, after standing at some z, moves past it again. The 600-frame cap
        // stops the loop if the car is never released.
        for (int i = 0; i < 600 && !(stoppedAt > 0f && player.transform.position.z > stoppedAt); i++)
        {
            float z = player.transform.position.z;
            Host.Run(1, "Accelerate (Keyboard)");
            // An unchanged z across a frame of held throttle means the sensor is holding the car.
            if (player.transform.position.z == z)
                stoppedAt = z;
        }

        // A stop above z 1 shows the car was already moving when held, rather than standing at the
        // start.
        Assert.True(stoppedAt > 1f, "stood at " + stoppedAt);
        Assert.True(player.transform.position.z > stoppedAt, "not released");
        Assert.All(new[] { "Sim2_H3V3_03", "Sim2_RathausSquare", "Sim2_H4V2", "Sim2_H4V3" }, scene => Assert.True(Loaded(scene)));
        Assert.Empty(Host.Errors);
    }
}
