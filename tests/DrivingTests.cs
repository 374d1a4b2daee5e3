using System.Linq;
using UnityEngine;
using Xunit;

public class DrivingTests : EngineTest
{
    /// <summary>
    /// Looked up by tag on every read, so after a reload it gives the new car, not the old one.
    /// </summary>
    static Car Car => Tagged("car").GetComponent<Car>();
    static WheelCollider[] Wheels(object driver, params string[] names) => names.Select(n => Field<WheelCollider>(driver, n)).ToArray();
    /// <summary>
    /// The order sets the indexes the tests use: [0] and [1] are the front pair, and [2] is a back
    /// wheel that steering must leave alone.
    /// </summary>
    static WheelCollider[] CarWheels => Wheels(Car, "frontRight", "frontLeft", "backRight", "backLeft");

    [Fact]
    public void GasPadDrivesEveryWheel()
    {
        Load(2);
        Touch(1, "Gas Pad");
        Frames(2);
        // 1000 * 0.02f rounds to exactly 20 as a float, so the exact float comparison holds.
        Assert.All(CarWheels, w => Assert.Equal(1000 * 0.02f, w.motorTorque));
    }

    [Theory]
    [InlineData("Crashed")]
    [InlineData("LostObject")]
    [InlineData("OutOfTime")]
    public void GasDoesNothingAfterTheRoundEnds(string ending)
    {
        Load(2);
        // SendMessage reaches every MonoBehaviour on the car, so whichever script has a method of
        // that name ends the round.
        Tagged("car").SendMessage(ending);
        Touch(1, "Gas Pad");
        Frames(2);
        Assert.All(CarWheels, w => Assert.Equal(0, w.motorTorque));
    }

    [Fact]
    public void BrakeBrakesWhileMovingAndReversesAtRest()
    {
        Load(2);
        Tagged("car").rigidbody.velocity = new Vector3(0, 0, 0.5f);
        Frames(1);
        Touch(1, "Brake Pad");
        Frames(2);
        // While the car moves, the brake pad gives 500 brake torque and no motor torque.
        Assert.All(CarWheels, w => Assert.Equal((500f, 0f), (w.brakeTorque, w.motorTorque)));
        Input.EndTouch(1);
        Tagged("car").rigidbody.velocity = Vector3.zero;
        Frames(2);
        Touch(2, "Brake Pad");
        Frames(2);
        // At rest, the same pad gives no brake and a motor torque of -20, driving backwards.
        Assert.All(CarWheels, w => Assert.Equal((0f, -20f), (w.brakeTorque, w.motorTorque)));
        // A cleared car brakes, at rest too.
        Input.EndTouch(2);
        Tagged("car").SendMessage("Clear");
        Frames(2);
        Assert.All(CarWheels, w => Assert.Equal((500f, 0f), (w.brakeTorque, w.motorTorque)));
    }

    [Fact]
    public void JoystickTurnsTheFrontWheelsStepByStepUpToMaxAngle()
    {
        Load(2);
        Vector2 pad = GameObject.Find("Single Joystick").GetComponent<GUITexture>().pixelInset.center;
        Input.BeginTouch(1, pad + new Vector2(40, 0));
        Frames(2);
        // Touching 40 pixels right of the pad's centre turns the front wheels by 60 * 0.02 = 1.2
        // after two frames, while the back wheels stay at 0.
        Assert.Equal(60 * 0.02f, CarWheels[0].steerAngle, 4);
        Assert.Equal(0, CarWheels[2].steerAngle);
        Frames(100);
        // A further 100 frames are enough to reach the 30-degree cap, which holds from then on.
        Assert.Equal(30, CarWheels[1].steerAngle);
        Input.MoveTouch(1, pad - new Vector2(40, 0));
        Frames(100);
        Assert.Equal(-30, CarWheels[0].steerAngle);
    }

    [Fact]
    public void SteeringWheelTurnsWithTheDragAndReturnsWhenReleased()
    {
        Load(2);
        var wheel = Tagged("car").AddComponent<StreelWheel>(w => w.maximumAngle = 120);
        // This touch starts far to the right of the wheel's centre, so dragging it must leave the
        // angle at 0.
        Input.BeginTouch(5, new Vector2(600, 203));
        Frames(1);
        Input.MoveTouch(5, new Vector2(700, 303));
        Frames(1);
        Assert.Equal(0, wheel.GetAngle());
        Input.EndTouch(5);
        // The wheel's centre is at 75 + 128 from the left and the bottom.
        Input.BeginTouch(1, new Vector2(203, 303));
        Frames(1);
        // The drag ends 100 pixels right of the centre, a quarter turn of 90 degrees, which is 90
        // / 120 = 0.75 of maximumAngle. The front wheels then get 0.75 of their 30-degree limit,
        // that is 22.5.
        Input.MoveTouch(1, new Vector2(303, 203));
        Frames(2);
        Assert.Equal(0.75f, wheel.GetAngle(), 3);
        Assert.Equal(22.5f, CarWheels[0].steerAngle, 2);
        // A second quarter turn makes 180 degrees, past the 120 limit, so the angle clamps at 1.
        Input.MoveTouch(1, new Vector2(303, 103));
        Frames(1);
        Assert.Equal(1, wheel.GetAngle(), 3);
        // OnGUI must put back the 10-degree turn set here, and its drawing carries 10 + 120 = 130
        // degrees.
        GUIUtility.RotateAroundPivot(10, Vector2.zero);
        Matrix4x4 before = GUI.matrix;
        Tagged("car").SendMessage("OnGUI");
        Assert.Equal(before, GUI.matrix);
        Assert.Equal(130, GUI.drawn.Last().rotation, 2);
        Input.EndTouch(1);
        // After release the wheel is still returning at 20 frames and is back at 0 by 35, with the
        // front wheels straight.
        Frames(20);
        Assert.NotEqual(0, wheel.GetAngle());
        Frames(15);
        Assert.Equal(0, wheel.GetAngle());
        Assert.All(CarWheels.Take(2), w => Assert.Equal(0, w.steerAngle));
    }

    static TruckController Truck()
    {
        var truck = Scenes.Box("Truck", "car", new Vector3(0, 0.5f, 0), new Vector3(2, 1, 4));
        truck.AddComponent<Rigidbody>();
        // Even i gives the right side at x 0.9 and odd i the left at -0.9. With integer division,
        // z is 1.5, 0 and -1.5 for pairs 0, 1 and 2, matching front, middle and back.
        var w = Enumerable.Range(0, 6).Select(i => Scenes.Wheel(truck, "W" + i, i % 2 == 0 ? 0.9f : -0.9f, 1.5f - 1.5f * (i / 2))).ToArray();
        // The init sets the wheel fields and limits before Awake runs.
        var t = truck.AddComponent<TruckController>(c =>
        {
            (c.frontRight, c.frontLeft, c.middleRight, c.middleLeft, c.backRight, c.backLeft) = (w[0], w[1], w[2], w[3], w[4], w[5]);
            (c.maxAngle, c.maxTorque, c.brakeTorque, c.turnSpeed) = (30, 1000, 500, 60);
        });
        Scenes.Child(truck, "Hook", new Vector3(0, 0, -2.2f), "hook");
        Scenes.Pads();
        Scenes.Game(0.1f);
        Scenes.Trailer();
        return t;
    }

    [Fact]
    public void TruckDrivesSixWheelsSteersTheFrontPairAndGetsTheRoundsCalls()
    {
        Engine.AddScene("Truck", () => Truck());
        Application.LoadLevel(0);
        var truck = Tagged("car").GetComponent<TruckController>();
        var all = Wheels(truck, "frontRight", "frontLeft", "middleRight", "middleLeft", "backRight", "backLeft");
        Touch(1, "Gas Pad");
        Input.BeginTouch(2, GameObject.Find("Single Joystick").GetComponent<GUITexture>().pixelInset.center + new Vector2(40, 0));
        Frames(2);
        Assert.All(all, w => Assert.Equal(20, w.motorTorque));
        // Only the front pair steers. Rounding to three places keeps the float error out of the
        // comparison.
        Assert.Equal(new[] { 1.2, 1.2, 0, 0, 0, 0 }, all.Select(w => System.Math.Round(w.steerAngle, 3)));
        Frames(5);
        Assert.True(truck.outOfTime);
        Assert.All(all, w => Assert.Equal(0, w.motorTorque));
        // These two cones mirror the cargo-lost and crash positions used in RoundTests, so both
        // flags must end up set.
        Scenes.Box("Cone", "cone", new Vector3(0, 2.3f, -5), new Vector3(1, 1, 1));
        Scenes.Box("Cone", "cone", new Vector3(1.2f, 0.5f, -5), new Vector3(1, 1, 1));
        Frames(1);
        Assert.True(truck.lostObj && truck.crashed);
        truck.rigidbody.velocity = Vector3.zero;
        truck.gameObject.SendMessage("Clear");
        Frames(1);
        // Once the truck is cleared and at rest, every one of the six wheels brakes with 500 and
        // has no motor torque.
        Assert.All(all, w => Assert.Equal((500f, 0f), (w.brakeTorque, w.motorTorque)));
        Assert.Empty(Engine.errors);
    }
}
