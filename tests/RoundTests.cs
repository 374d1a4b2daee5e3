using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : EngineTest
{
    /// <summary>
    /// Found afresh on each read, so after a reload it gives the new level's Game.
    /// </summary>
    static Game Game => Tagged("game").GetComponent<Game>();
    static Texture ConnectPad => GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture;

    /// <summary>
    /// Finger 9 is held for the given frames, then lifted, and one more frame runs before the test
    /// reads the result.
    /// </summary>
    static void Press(string pad, int frames = 2)
    {
        Touch(9, pad);
        Frames(frames);
        Input.EndTouch(9);
        Frames(1);
    }

    [Fact]
    public void ConnectPadHitchesTheGuideToTheHookAndNextPressUnhitches()
    {
        Load(2);
        GameObject guide = Tagged("guide"), hook = Tagged("hook");
        // At 0.25 behind the hook the press hitches the guide. At 0.35 (below) it does not, so the
        // reach lies between the two.
        guide.transform.position = hook.transform.position + new Vector3(0, 0, -0.25f);
        Press("Connect Pad", 20);
        Assert.True(guide.rigidbody.isKinematic);
        Frames(10);
        Assert.Same(hook.transform, guide.transform.parent);
        // Ten frames later the guide is parented to the hook and sits on it.
        Assert.Equal(0, Vector3.Distance(guide.transform.position, hook.transform.position), 4);
        Assert.True(Game.connected);
        Assert.Equal("connected", ConnectPad.name);
        Press("Connect Pad");
        Assert.False(guide.rigidbody.isKinematic);
        Assert.Null(guide.transform.parent);
        Assert.False(Game.connected);
        Assert.Equal("disconnected", ConnectPad.name);
        guide.transform.position = hook.transform.position + new Vector3(0, 0, -0.35f);
        Press("Connect Pad");
        Assert.False(guide.rigidbody.isKinematic);
    }

    [Fact]
    public void ClockCountsDownAndAtZeroShowsOutOfTimeStopsTheCarAndReloads()
    {
        Engine.AddScene("Level", () => Scenes.Level(65.5f));
        Application.LoadLevel(0);
        Frames(1);
        // 65.5 seconds shows as 01:05; the half second is not shown.
        Assert.Equal("01:05", GUI.drawn.First(d => d.style.name == "time").text);
        Game.timeLeft = 0.03f;
        Touch(1, "Gas Pad");
        Frames(4);
        Assert.Contains("outoftime", Shown());
        Assert.Equal("00:00", GUI.drawn.First(d => d.style.name == "time").text);
        // The gas pad is held, yet once the clock runs out the car gets no motor torque.
        Assert.Equal(0, Tagged("car").GetComponent<Car>().frontLeft.motorTorque);
        GameObject car = Tagged("car");
        Frames(95);
        // The car is still the same object 95 frames after running out of time, and is replaced
        // within the next 10.
        Assert.Same(car, Tagged("car"));
        Frames(10);
        Assert.False(car);
        Assert.True(Tagged("car"));
    }

    [Theory]
    [InlineData(0, 0.5f, 0, "crashed")]
    [InlineData(1.2f, 0.5f, -5, "crashed")]
    [InlineData(0, 2.3f, -5, "cargolost")]
    public void HitsShowTheirOutcomeAndReloadAfterTheDelay(float x, float y, float z, string shown)
    {
        Load(2);
        Frames(1);
        GameObject car = Tagged("car");
        GameObject.Find("Cone").transform.position = new Vector3(x, y, z);
        Frames(1);
        // A cone on the car or at (1.2, 0.5, -5) is a crash, and one at height 2.3 over z -5 is
        // lost cargo.
        Assert.Contains(shown, Shown());
        Frames(105);
        // After 105 frames level 2 is loaded again, and the old car is destroyed.
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(car);
    }

    [Fact]
    public void RReloadsAtOnceAndTagsOutsideTheListsDoNothing()
    {
        Load(2);
        GameObject car = Tagged("car");
        // Zero-sized boxes tagged lamp and trailer sit where a cone would crash or lose cargo, yet
        // neither outcome is shown.
        Scenes.Box("Post", "lamp", new Vector3(0, 0.5f, 0), Vector3.zero);
        Scenes.Box("Post", "trailer", new Vector3(0, 2.3f, -5), Vector3.zero);
        Frames(1);
        Assert.DoesNotContain("crashed", Shown());
        Assert.DoesNotContain("cargolost", Shown());
        // R reloads within one frame, with no delay.
        Input.PressKey(KeyCode.R);
        Frames(1);
        Assert.False(car);
    }

    /// <summary>
    /// Places the tagged object at height 0.5 and the given z, moving along z at the given speed,
    /// and runs two frames.
    /// </summary>
    static void Park(string tag, float z, float speed = 0)
    {
        Tagged(tag).transform.position = new Vector3(0, 0.5f, z);
        Tagged(tag).rigidbody.velocity = new Vector3(0, 0, speed);
        Frames(2);
    }

    [Fact]
    public void CarAndTrailerParkedClearTheLevelAndTheLastWrapsToTheFirst()
    {
        Load(2);
        Park("car", 20);
        // With only the car parked, cpark and tnpark are drawn, in that order, and the level is
        // not cleared.
        Assert.Equal(new[] { "cpark", "tnpark" }, Shown().Where(s => s.EndsWith("park")));
        Assert.DoesNotContain("clear", Shown());
        Park("trailer", 15);
        Assert.Contains("clear", Shown());
        Assert.Contains("tpark", Shown());
        Frames(105);
        // Level 2 is the last one, so clearing it loads level 0.
        Assert.Equal(0, Application.loadedLevel);
    }

    /// <summary>
    /// Parking needs the spot's exact z (20 for the car, 15 for the trailer) and no speed: 2 units
    /// off, or a speed of 0.2, is not parked.
    /// </summary>
    [Theory]
    [InlineData("car", 20, 0.2f)]
    [InlineData("car", 18, 0)]
    [InlineData("trailer", 13, 0)]
    [InlineData("trailer", 15, 0.2f)]
    public void TooFastOrTooFewSensorsIsNotParked(string tag, float z, float speed)
    {
        Load(2);
        Park(tag, z, speed);
        Assert.False(tag == "car" ? Game.carParked : Game.trailerParked);
    }

    [Fact]
    public void WithoutTrailerTheCarAloneClearsAndTheNextLevelLoads()
    {
        // A level with only the car and one spot at z 20. Parking the car alone clears it, and the
        // empty Next scene loads as level 1.
        Engine.AddScene("Solo", () => { Scenes.Car(); Scenes.Pads(); Scenes.Game(60); Scenes.Box("Spot", "Untagged", new Vector3(0, 0.5f, 20), new Vector3(3, 3, 5), true).AddComponent<CarParkingSpot>(); });
        Engine.AddScene("Next", () => { });
        Application.LoadLevel(0);
        Park("car", 20);
        Assert.Contains("clear", Shown());
        Frames(105);
        Assert.Equal(1, Application.loadedLevel);
    }

    [Theory]
    [InlineData(true, true, true, false)]
    [InlineData(false, true, false, true)]
    public void GarageParksOneOfTheTwoParkCarWinning(bool parkCar, bool parkTrailer, bool car, bool trailer)
    {
        Engine.AddScene("Garage", () =>
        {
            Scenes.Level();
            // The garage's two flags choose what may park there.
            Scenes.Box("Garage", "garadge", new Vector3(0, 0.5f, 40), new Vector3(3, 3, 6), true).AddComponent<Garage>(g => (g.parkCar, g.parkTrailer) = (parkCar, parkTrailer));
        });
        Application.LoadLevel(0);
        Frames(1);
        // Both the car and the trailer are put inside the garage at the same point, and the
        // expected flags show that the car wins when both may park.
        Tagged("car").transform.position = Tagged("trailer").transform.position = new Vector3(0, 0.5f, 40);
        Frames(1);
        Assert.Equal((car, trailer), (Game.carParked, Game.trailerParked));
    }

    [Fact]
    public void WheelSitsOnTheGroundOrHangsTurnedAndSpun()
    {
        Load(2);
        var collider = Tagged("car").GetComponent<Car>().frontRight;
        var visual = GameObject.Find("FrontRight Visual").transform;
        collider.steerAngle = 20;
        collider.rpm = 100;
        Frames(2);
        Assert.Equal(0.4f - 0.2f, visual.position.y, 4);
        // The visual is turned by the collider's 20 degrees of steer and spun by 12 degrees about
        // its axle.
        Vector3 expected = Quaternion.Euler(12, 20, 0) * Vector3.forward, actual = visual.rotation * Vector3.forward;
        Assert.Equal(0, Vector3.Distance(expected, actual), 4);
        Scenes.Box("Ground", "Untagged", new Vector3(0, -0.7f, 0), new Vector3(50, 1, 50));
        Frames(1);
        // The ground box's top is at -0.7 + 0.5 = -0.2, and the wheel is expected 0.4 above it.
        Assert.Equal(-0.2f + 0.4f, visual.position.y, 4);
    }
}
