/*
 * Checks how a lane sensor tracks the standing cars in its area. It lists them front first along
 * its road direction, links each to the cars ahead and behind, and answers nearest-car queries. As
 * cars leave the area, it relinks the ones that remain.
 */
using UnityEngine;
using Xunit;

public class CarListTests : Traffic
{
    [Theory]
    [InlineData(RoadDirection.UP, 0f, 1f)]
    [InlineData(RoadDirection.DOWN, 0f, -1f)]
    [InlineData(RoadDirection.LEFT, -1f, 0f)]
    [InlineData(RoadDirection.RIGTH, 1f, 0f)]
    public void LaneListsItsCarsFrontFirstAndKeepsTheirLinksAsTheyLeave(RoadDirection direction, float x, float z)
    {
        Scene();
        Vector3 ahead = new Vector3(x, 0f, z);
        TCAreaSensorController area = null;
        CarController[] cars = new CarController[3];
        Host.Build(() =>
        {
            area = Add<TCAreaSensorController>(Sensor("Untagged", Vector3.zero, new Vector3(100f, 2f, 100f)), "roadDirection", direction);
            // Cars are created in the order 1, 2, 0, so the front-first list cannot come from
            // creation order. Car i stands 20 - 20i along the road: at 20, 0 and -20.
            foreach (int i in new[] { 1, 2, 0 })
            {
                cars[i] = Car(ahead * (20f - 20f * i), 0f, "motion", Motion.STANDING);
            }
        });
        Host.Run(1);

        CarList list = area.GetCarList();
        for (int i = 0; i < 3; i++)
        {
            Assert.Same(cars[i], list.GetCarAt(i));
        }
        Assert.Same(cars[0], Get(cars[1], "frontCar"));
        Assert.Same(cars[2], Get(cars[1], "rearCar"));
        // From a point 10 along the road, car 0 at 20 is the nearest car in front and car 1 at 0
        // the nearest behind.
        Assert.Same(cars[0], list.GetNearestFrontCar(ahead * 10f));
        Assert.Same(cars[1], list.GetNearestRearCar(ahead * 10f));

        cars[1].transform.position = new Vector3(300f, 0f, 0f);
        Host.Run(1);
        Assert.Same(cars[2], Get(cars[0], "rearCar"));
        Assert.Same(cars[0], Get(cars[2], "frontCar"));

        // Once car 0 also leaves, only car 2 remains, and it has no front car.
        cars[0].transform.position = new Vector3(0f, 0f, 300f);
        Host.Run(1);
        Assert.Equal(1, list.Count());
        Assert.Null(Get(cars[2], "frontCar"));
        Assert.Empty(Host.Errors);
    }
}
