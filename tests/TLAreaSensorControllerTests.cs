using UnityEngine;
using Xunit;

public class TLAreaSensorControllerTests : Lesson
{
    [Fact]
    public void LeavingTheZoneWhileTheLightIsRedWarnsOfIt()
    {
        PlayerController player = Learner(Vector3.zero, Route());
        TrafficLightController light = Object("Traffic Light").AddComponent<TrafficLightController>();
        Sensor<TLAreaSensorController>(new Vector3(0f, 0f, 10f), "trafficLightController", light);
        Host.Run(1);
        TutorMessagePanelController panel = TutorController.GetTutor().messagePanel;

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
