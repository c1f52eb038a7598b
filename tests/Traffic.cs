using UnityEngine;

/// <summary>
/// Traffic scenes: the lesson's objects with the learner parked off the roads, AI cars with their
/// lamps, and tagged trigger sensors.
/// </summary>
public abstract class Traffic : Lesson
{
    protected readonly Material lampOn = Mat("Lamp On"), lampOff = Mat("Lamp Off");

    public override void Dispose()
    {
        Random.generator = new System.Random();
        base.Dispose();
    }

    protected PlayerController Scene()
    {
        return Learner(new Vector3(-500f, 0f, -500f));
    }

    /// <summary>
    /// An AI car tagged Car with a trigger box 4.6 long, heading in degrees (0 along +z).
    /// </summary>
    protected CarController Car(Vector3 position, float heading = 0f, params object[] fields)
    {
        GameObject obj = Object("Car", "Car", position);
        obj.transform.rotation = Quaternion.Euler(0f, heading, 0f);
        Box(obj, new Vector3(1.8f, 1.5f, 4.6f), true);
        CarController car = Add<CarController>(obj, fields);
        foreach (string lamp in new[] { "lightStop", "lightTurnLeftFront", "lightTurnLeftBack", "lightTurnRightFront", "lightTurnRightBack" })
        {
            Host.Set(car, lamp, Object(lamp, parent: obj.transform).AddComponent<Renderer>());
        }
        car.materialLightsOn = lampOn;
        car.materialLightsOff = lampOff;
        return car;
    }

    protected static GameObject Sensor(string tag, Vector3 position, Vector3 size)
    {
        GameObject obj = Object(tag, tag, position);
        Box(obj, size, true);
        return obj;
    }

    protected bool Lit(Renderer lamp)
    {
        return lamp.shared[0] == lampOn;
    }

    /// <summary>
    /// Gives the car a turn direction as a turn sensor does, with the turn point far ahead.
    /// </summary>
    protected static void Heading(CarController car, string side)
    {
        Vector3 far = car.transform.position + car.GetForward() * 1000f;
        Add<TurnSensorController>(Sensor("TurnSensor", car.transform.position, new Vector3(2f, 2f, 2f)), "ignoringPossible", false,
            side + "TurnPossible", true, side + "TurnAngle", car.transform.eulerAngles.y + (side == "left" ? -90f : 90f), side + "TurnX", far.x, side + "TurnY", far.z);
    }

    protected static TCAreaSensorController Area(Vector3 center, Vector3 size, RoadDirection direction, CrossroadController junction = null)
    {
        return Add<TCAreaSensorController>(Sensor("Untagged", center, size), "roadDirection", direction, "crossroadController", junction);
    }

    protected static void RunUntil(System.Func<bool> done)
    {
        for (int i = 0; i == 0 || i < 3600 && !done(); i++)
        {
            Host.Run(1);
        }
    }
}
