using UnityEngine;
using Xunit;
using static TLColor;

public class TrafficLightTests : Traffic
{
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
            shown[i] = lights[i < 8 ? i / 2 : i - 4].GetCurrentColor(i < 8 ? i % 2 + 1 : 1);
        }
        Assert.Equal(new[] { RED, GREEN, GREEN, YELLOW, GREEN, GREEN, YELLOW, RED, GREEN, YELLOW, YELLOW, GREEN, YELLOW, YELLOW }, shown);

        Host.Run(240);
        Assert.Equal(1, cycle.stepNum);
        player.transform.position = Vector3.zero;
        Host.Run(115);
        Assert.Equal(1, cycle.stepNum);
        Host.Run(10);
        Assert.Equal(2, cycle.stepNum);
        Assert.Equal(GREEN, lights[0].GetCurrentColor(1));
        Host.Run(180);
        Assert.Equal(0, cycle.stepNum);
        GameController.GetGameController().PauseGame();
        Host.Run(120);
        Assert.Equal(0, cycle.stepNum);
        Assert.Empty(Host.Errors);
    }
}

public class TrafficLightControllerTests : Traffic
{
    static Color Glow(Renderer lens)
    {
        return lens.shared[0].colors["_EmissionColor"];
    }

    TrafficLightController Light(Renderer[] lenses, out BlinkingTrafficLightController blink)
    {
        GameObject obj = Object("Light");
        string[] fields = { "redLense1Renderer", "yellowLense1Renderer", "greenLense1Renderer", "redLense2Renderer", "yellowLense2Renderer", "greenLense2Renderer" };
        for (int i = 0; i < 7; i++)
        {
            lenses[i] = Object("Lens " + i, parent: obj.transform).AddComponent<Renderer>();
        }
        blink = Add<BlinkingTrafficLightController>(obj, "lenseRenderer", lenses[6]);
        TrafficLightController light = Add<TrafficLightController>(obj, "isDouble", true, "blinkingTL", blink);
        for (int i = 0; i < 6; i++)
        {
            Host.Set(light, fields[i], lenses[i]);
        }
        return light;
    }

    [Fact]
    public void EachSetLightsItsOwnLensesAndTellsOnlyItsOwnCars()
    {
        Scene();
        Renderer[] lens = new Renderer[7];
        TrafficLightController light = null;
        CarController[] cars = new CarController[2];
        Host.Build(() =>
        {
            light = Light(lens, out _);
            for (int set = 1; set <= 2; set++)
            {
                cars[set - 1] = Car(new Vector3(10f * set, 0f, 0f), 0f, "motion", Motion.STANDING);
                light.AddTrafficLigtSwitchEventHandler(cars[set - 1]);
                cars[set - 1].trafficLightNumber = set;
            }
        });
        Host.Run(1);
        float lit = Mathf.LinearToGammaSpace(0.5f);

        light.Switch(2, GREEN);
        Assert.Equal(Color.green * lit, Glow(lens[5]));
        Assert.Equal(Color.black, Glow(lens[3]));
        Assert.Equal(Motion.ACCELERATING, cars[1].motion);
        Assert.Equal(Motion.STANDING, cars[0].motion);

        light.Switch(1, RED);
        light.Switch(1, YELLOW);
        Assert.Equal(Color.red * lit, Glow(lens[0]));
        Assert.Equal(Color.yellow * lit, Glow(lens[1]));
        Assert.Equal(Color.black, Glow(lens[2]));
        Assert.Equal(YELLOW, light.GetCurrentColor(1));
        Assert.Equal(RED, light.GetPreviousColor(1));
        Assert.Equal(GREEN, light.GetCurrentColor(2));
        Assert.Equal(Motion.ACCELERATING, cars[1].motion);

        light.Switch(1, GREEN);
        light.Switch(1, YELLOW);
        Assert.Equal(Color.black, Glow(lens[0]));
        Assert.Equal(Color.yellow * lit, Glow(lens[1]));
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void BlinkingLampRunsWhileItsParentSetShowsItsColour()
    {
        Scene();
        Renderer[] lens = new Renderer[7];
        TrafficLightController light = null;
        BlinkingTrafficLightController blink = null;
        Host.Build(() => light = Light(lens, out blink));
        Host.Run(1);
        Color yellow = Color.yellow;

        light.Switch(2, GREEN);
        Assert.False(lens[6].shared[0].colors.ContainsKey("_EmissionColor"));
        light.Switch(1, GREEN);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.5f), Glow(lens[6]));
        Host.Run(29);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.5f), Glow(lens[6]));
        Host.Run(2);
        Assert.Equal(yellow, Glow(lens[6]));
        Host.Run(32);
        Assert.Equal(Color.black * Mathf.LinearToGammaSpace(0.05f), Glow(lens[6]));

        light.Switch(1, RED);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.05f), Glow(lens[6]));
        Host.Run(60);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.05f), Glow(lens[6]));
        Assert.Empty(Host.Errors);
    }
}

public class TLAreaSensorControllerTests : Traffic
{
    [Fact]
    public void CarInTheAreaStopsAtRedGoesAtGreenAndIsLetGoWhenItLeaves()
    {
        Scene();
        Vector3 stop = new Vector3(0f, 0f, 60f);
        TrafficLightController light = null;
        CarController car = null;
        Host.Build(() =>
        {
            light = Add<TrafficLightController>(Object("Light"));
            Add<TLAreaSensorController>(Sensor("Untagged", new Vector3(0f, 0f, 45f), new Vector3(4f, 2f, 30f)), "carStopPoint", stop, "trafficLightController", light);
            car = Car(new Vector3(0f, 0f, 10f));
        });
        light.Switch(1, RED);
        Host.Run(330);
        Assert.Equal(1, car.trafficLightNumber);
        Assert.Equal(stop, car.trafficLightStopPoint);
        Assert.Equal(Motion.STOPPING, car.motion);
        Assert.True(Lit(car.lightStop));
        Host.Run(600);
        Assert.Equal(Motion.STANDING, car.motion);
        Assert.Equal(stop.z, car.transform.position.z + 2.3f, 0);

        light.Switch(1, GREEN);
        Assert.False(Lit(car.lightStop));
        Host.Run(180);
        Assert.Equal(-1, car.trafficLightNumber);
        Assert.Equal(Vector3.zero, car.trafficLightStopPoint);
        light.Switch(1, RED);
        Host.Run(60);
        Assert.Equal(Motion.MOVING, car.motion);
        Assert.Empty(Host.Errors);
    }
}
