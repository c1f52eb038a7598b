/*
 * Tests the cycle controller, which holds a list of timed phases and sets ten lights from them.
 * The first four lights are double. The controller only steps through its phases while the
 * player's car is inside its trigger and the game is not paused.
 */
using UnityEngine;
using Xunit;
using static TLColor;

public class TrafficLightSwitchControllerTests : Traffic
{
    /// <summary>
    /// Builds one phase: its duration, the six car lamps, and the two pedestrian pairs.
    /// </summary>
    static TrafficLightStateList.TrafficLightState Phase(float duration, TLColor c1, TLColor c2, TLColor c3, TLColor c4, TLColor c5, TLColor c6, TLColor p13, TLColor p24)
    {
        return new TrafficLightStateList.TrafficLightState { duration = duration, car_1 = c1, car_2 = c2, car_3 = c3, car_4 = c4, car_5 = c5, car_6 = c6, pedestrian_1_3 = p13, pedestrian_2_4 = p24 };
    }

    [Fact]
    public void PhasesSetEveryLampAndRunInTurnWhileThePlayerIsInsideAndTheGameRuns()
    {
        PlayerController player = Scene();
        string[] names = { "C1P3", "C2C3", "C4P1", "C5C6", "P1", "P2L", "P2R", "P3", "P4L", "P4R" };
        TrafficLightController[] lights = new TrafficLightController[10];
        TrafficLightSwitchController cycle = null;
        Host.Build(() =>
        {
            TrafficLightStateList list = ScriptableObject.CreateInstance<TrafficLightStateList>();
            Host.Set(list, "_stateList", new[] { Phase(1f, RED, RED, RED, RED, RED, RED, RED, RED),
                Phase(2f, RED, GREEN, YELLOW, GREEN, YELLOW, RED, GREEN, YELLOW), Phase(3f, GREEN, GREEN, GREEN, GREEN, GREEN, GREEN, RED, RED) });
            GameObject obj = Object("Cycle");
            Box(obj, new Vector3(10f, 2f, 10f), true);
            cycle = Add<TrafficLightSwitchController>(obj, "_stateList", list);
            for (int i = 0; i < 10; i++)
            {
                lights[i] = Add<TrafficLightController>(Object(names[i]), "isDouble", i < 4);
                Host.Set(cycle, "trafficLight" + names[i], lights[i]);
            }
        });
        Host.Run(1);
        TLColor[] shown = new TLColor[14];
        for (int i = 0; i < 14; i++)
        {
            // The first eight readings take both sets of the four double lights, for example i 3
            // gives light 1 set 2. The last six take set 1 of lights 4 to 9, for example i 9 gives
            // light 5.
            shown[i] = lights[i < 8 ? i / 2 : i - 4].GetCurrentColor(i < 8 ? i % 2 + 1 : 1);
        }
        Assert.Equal(new[] { RED, GREEN, GREEN, YELLOW, GREEN, GREEN, YELLOW, RED, GREEN, YELLOW, YELLOW, GREEN, YELLOW, YELLOW }, shown);

        // With the player parked far away, the cycle stays on step 1.
        Host.Run(240);
        Assert.Equal(1, cycle.stepNum);
        player.transform.position = Vector3.zero;
        Host.Run(1);
        // A non-trigger AI car box is added inside the trigger as well.
        Box(Object("AI Car", "Car"), new Vector3(2f, 2f, 4f), false);
        // Step 1 ends between 115 and 125 frames after the player entered.
        Host.Run(114);
        Assert.Equal(1, cycle.stepNum);
        Host.Run(10);
        Assert.Equal(2, cycle.stepNum);
        Assert.Equal(GREEN, lights[0].GetCurrentColor(1));
        // After the third phase, the step number wraps back to 0.
        Host.Run(180);
        Assert.Equal(0, cycle.stepNum);
        // While paused, the cycle holds step 0 for 120 frames.
        GameController.GetGameController().PauseGame();
        Host.Run(120);
        Assert.Equal(0, cycle.stepNum);
        Assert.Empty(Host.Errors);
    }
}
