/*
 * Tests the traffic light area sensor. A car inside the zone gets the light's set number and stop
 * point, stops at red, drives at green and is released when it leaves. A learner who drives out of
 * the zone under red gets the red-light warning.
 */
using UnityEngine;
using Xunit;
using static TLColor;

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
            // The sensor spans z 30 to 60, so the stop point sits on its far edge.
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
        // The car's front, 2.3 ahead of its centre, stands on the stop point to whole metres.
        Assert.Equal(stop.z, car.transform.position.z + 2.3f, 0);

        light.Switch(1, GREEN);
        Assert.False(Lit(car.lightStop));
        Host.Run(180);
        // Once the car has left the zone, its set number falls back to -1 and its stop point to
        // zero.
        Assert.Equal(-1, car.trafficLightNumber);
        Assert.Equal(Vector3.zero, car.trafficLightStopPoint);
        // Red after the car has left no longer reaches it, so it keeps moving.
        light.Switch(1, RED);
        Host.Run(60);
        Assert.Equal(Motion.MOVING, car.motion);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void LeavingTheZoneWhileTheLightIsRedWarnsOfIt()
    {
        PlayerController player = Learner(Vector3.zero, Route());
        TrafficLightController light = Object("Traffic Light").AddComponent<TrafficLightController>();
        Sensor<TLAreaSensorController>(new Vector3(0f, 0f, 10f), "trafficLightController", light);
        Host.Run(1);
        TutorMessagePanelController panel = TutorController.GetTutor().messagePanel;

        // Green is checked first and must leave the warning empty; red must then raise the
        // red-light text.
        foreach (TLColor color in new[] { TLColor.GREEN, TLColor.RED })
        {
            light.Switch(1, color);
            player.transform.position = new Vector3(0f, 0f, 10f);
            Host.Run(1);
            player.transform.position = new Vector3(0f, 0f, 20f);
            Host.Run(1);
            Assert.Equal(color == TLColor.RED ? "Die Ampel stand auf Rot!" : "", panel.warningMessageText.text);
        }
        Assert.Empty(Host.Errors);
    }
}
