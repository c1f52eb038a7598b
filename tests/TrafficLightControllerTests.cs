/*
 * Tests a double traffic light. Each of its two sets lights its own three lenses through the
 * emission colour and switches only the cars registered with its set number. A blinking lamp
 * follows set 1 only.
 */
using UnityEngine;
using Xunit;
using static TLColor;

public class TrafficLightControllerTests : Traffic
{
    /// <summary>
    /// Reads the emission colour on the lens's first shared material.
    /// </summary>
    static Color Glow(Renderer lens)
    {
        return lens.shared[0].colors["_EmissionColor"];
    }

    /// <summary>
    /// Lenses 0 to 2 are red, yellow and green of set 1, lenses 3 to 5 the same for set 2, and lens
    /// 6 is the blinking lamp.
    /// </summary>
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
                // Each car is registered for switch events but answers only to its own set: car 0
                // to set 1 and car 1 to set 2.
                light.AddTrafficLigtSwitchEventHandler(cars[set - 1]);
                cars[set - 1].trafficLightNumber = set;
            }
        });
        Host.Run(1);
        // A lit lens glows with its colour times the gamma-space value of 0.5; an unlit lens is
        // black.
        float lit = Mathf.LinearToGammaSpace(0.5f);

        light.Switch(2, GREEN);
        Assert.Equal(Color.green * lit, Glow(lens[5]));
        Assert.Equal(Color.black, Glow(lens[3]));
        Assert.Equal(Motion.ACCELERATING, cars[1].motion);
        Assert.Equal(Motion.STANDING, cars[0].motion);

        // Red followed by yellow keeps red lit beside yellow and records red as the previous
        // colour, while set 2 and its car are left as they were.
        light.Switch(1, RED);
        light.Switch(1, YELLOW);
        Assert.Equal(Color.red * lit, Glow(lens[0]));
        Assert.Equal(Color.yellow * lit, Glow(lens[1]));
        Assert.Equal(Color.black, Glow(lens[2]));
        Assert.Equal(YELLOW, light.GetCurrentColor(1));
        Assert.Equal(RED, light.GetPreviousColor(1));
        Assert.Equal(GREEN, light.GetCurrentColor(2));
        Assert.Equal(Motion.ACCELERATING, cars[1].motion);

        // Yellow after green shows yellow alone.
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
        // Switching set 2 gives the blinking lamp no emission colour at all.
        Assert.False(lens[6].shared[0].colors.ContainsKey("_EmissionColor"));
        light.Switch(1, GREEN);
        // With set 1 green, the lamp starts at half glow. It is still there after 29 frames, at
        // full yellow two frames later, and at a faint glow 32 frames after that.
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.5f), Glow(lens[6]));
        Host.Run(29);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.5f), Glow(lens[6]));
        Host.Run(2);
        Assert.Equal(yellow, Glow(lens[6]));
        Host.Run(32);
        Assert.Equal(Color.black * Mathf.LinearToGammaSpace(0.05f), Glow(lens[6]));

        // Red on set 1 leaves the lamp at a steady faint yellow that does not change over the next
        // 60 frames.
        light.Switch(1, RED);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.05f), Glow(lens[6]));
        Host.Run(60);
        Assert.Equal(yellow * Mathf.LinearToGammaSpace(0.05f), Glow(lens[6]));
        Assert.Empty(Host.Errors);
    }
}
