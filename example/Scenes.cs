// The three scenes the engine would load, built in code with just the objects and components the
// scripts look up. Missing art is a blank placeholder texture.
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Loading", Loading);
        Engine.AddScene("Level1", () => Level());
    }

    public static Texture2D Blank(string name) => new Texture2D(1, 1) { name = name };

    public static UIKObject Item(string name, UIKObject.m_ObjType type, UIKObjectTransform.m_TypePositionOn on, Rect pos) =>
        new UIKObject { m_Name = name, m_Type = type, m_Transform = new UIKObjectTransform { m_PositionOn = on, m_Pos = pos } };

    // 0: a page whose button loads the loading screen.
    public static void Menu()
    {
        var play = Item("Play", UIKObject.m_ObjType.m_Button, UIKObjectTransform.m_TypePositionOn.m_Center, new Rect(0, 0, 200, 60));
        play.m_Button = new UIKButton { m_Text = "Play", m_Action = UIKButton.m_BtnAction.m_LoadLevel, m_LevelName = "Loading" };
        new GameObject("Menu").AddComponent<UIKit>(ui => ui.m_AllPages.Add(new UIKPage("Main") { m_Objects = { play } }));
    }

    // 1: page "1" with the progress bar "LoadBar", and the level loading beside it.
    public static void Loading()
    {
        var bar = Item("LoadBar", UIKObject.m_ObjType.m_ProgressBar, UIKObjectTransform.m_TypePositionOn.m_Center, new Rect(0, 0, 400, 40));
        bar.m_ProgressBar = new UIKProgressBar { m_Background = Blank("bar"), m_Foreground = Blank("fill"), m_value = 0, m_showPercentLabel = true, m_PostfixPercentLabel = "%" };
        var loading = new GameObject("Loading");
        loading.AddComponent<UIKit>(ui => ui.m_AllPages.Add(new UIKPage("1") { m_Objects = { bar } }));
        loading.AddComponent<ControllerAcyncLoadLevel>(c => c.LevelName = "Level1");
    }

    public static GameObject Child(GameObject parent, string name, Vector3 offset, string tag = "Untagged")
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = parent.transform.position + offset;
        o.transform.parent = parent.transform;
        return o;
    }

    public static WheelCollider Wheel(GameObject car, string name, float x, float z)
    {
        var collider = Child(car, name, new Vector3(x, -0.1f, z)).AddComponent<WheelCollider>(w => { w.radius = 0.4f; w.suspensionDistance = 0.2f; });
        Child(car, name + " Visual", new Vector3(x, -0.1f, z)).AddComponent<Wheel>(w => w.wCollider = collider);
        return collider;
    }

    public static GameObject Box(string name, string tag, Vector3 position, Vector3 size, bool trigger = false)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.AddComponent<Collider>(c => { c.size = size; c.isTrigger = trigger; });
        return o;
    }

    static void Pad(string name, AutoTurningForGUIT.m_TypePositionOn on, float x, float y)
    {
        var pad = new GameObject(name);
        pad.AddComponent<GUITexture>(t => t.texture = Blank(name));
        pad.AddComponent<AutoTurningForGUIT>(a => { a.m_PositionOn = on; a.m_Pos = new Rect(x, y, 100, 100); });
        pad.AddComponent<Joystick>();
    }

    // The car with its wheels, sensors and hook, the pads, the game, and what the car drives to
    // and between. The car is built first: the game, trailer and cargo find it in Awake.
    public static void Car()
    {
        var car = Box("Car", "car", new Vector3(0, 0.5f, 0), new Vector3(2, 1, 4));
        car.AddComponent<Rigidbody>();
        WheelCollider fr = Wheel(car, "FrontRight", 0.9f, 1.3f), fl = Wheel(car, "FrontLeft", -0.9f, 1.3f);
        WheelCollider br = Wheel(car, "BackRight", 0.9f, -1.3f), bl = Wheel(car, "BackLeft", -0.9f, -1.3f);
        car.AddComponent<Car>(c => { c.frontRight = fr; c.frontLeft = fl; c.backRight = br; c.backLeft = bl; c.maxAngle = 30; c.maxTorque = 1000; c.brakeTorque = 500; c.turnSpeed = 60; });
        foreach (var (x, z) in new[] { (0.8f, 1.5f), (-0.8f, 1.5f), (0.8f, -1.5f), (-0.8f, -1.5f) })
            Child(car, "Sensor", new Vector3(x, 0, z), "carsensor");
        Child(car, "Hook", new Vector3(0, 0, -2.2f), "hook");
    }

    public static void Pads()
    {
        Pad("Single Joystick", AutoTurningForGUIT.m_TypePositionOn.BottomLeft, 20, 20);
        Pad("Brake Pad", AutoTurningForGUIT.m_TypePositionOn.BottomRight, 140, 20);
        Pad("Gas Pad", AutoTurningForGUIT.m_TypePositionOn.BottomRight, 20, 20);
        Pad("Connect Pad", AutoTurningForGUIT.m_TypePositionOn.TopRight, 20, 20);
    }

    public static void Game(float timeLeft)
    {
        var skin = new GUISkin { name = "HUD", customStyles = new[] { "time", "cnpark", "cpark", "tnpark", "tpark", "crashed", "outoftime", "cargolost", "clear" }.Select(n => new GUIStyle { name = n }).ToArray() };
        new GameObject("Game") { tag = "game" }.AddComponent<Game>(g => { g.timeLeft = timeLeft; g.timerDelay = 2; g.skin = skin; g.connectedTex = Blank("connected"); g.disConnectedTex = Blank("disconnected"); });
    }

    // The trailer behind the car, its guide at the hook and a crate on it.
    public static void Trailer()
    {
        var trailer = Box("Trailer", "trailer", new Vector3(0, 0.5f, -5), new Vector3(2, 1, 5));
        trailer.AddComponent<Rigidbody>();
        trailer.AddComponent<Trailer>();
        foreach (var (x, z) in new[] { (0.8f, 2f), (-0.8f, 2f), (0f, 0f), (0.8f, -2f), (-0.8f, -2f) })
            Child(trailer, "Sensor", new Vector3(x, 0, z), "sensor");
        var guide = Child(trailer, "Guide", new Vector3(0, 0, 2.75f), "guide");
        guide.AddComponent<Rigidbody>();
        guide.AddComponent<Guide>(g => g.connectSpeed = 2);
        var crate = Box("Crate", "crate", new Vector3(0, 1.5f, -5), new Vector3(1, 1, 1));
        crate.transform.parent = trailer.transform;
        crate.AddComponent<Rigidbody>();
        crate.AddComponent<Cargo>();
    }

    // 2: a level to drive the car and trailer into their spots.
    public static void Level(float timeLeft = 60)
    {
        Car();
        Pads();
        Game(timeLeft);
        Trailer();
        Box("CarSpot", "Untagged", new Vector3(0, 0.5f, 20), new Vector3(3, 3, 5), true).AddComponent<CarParkingSpot>();
        Box("TrailerSpot", "Untagged", new Vector3(0, 0.5f, 15), new Vector3(3, 3, 6), true).AddComponent<ParkingSpot>();
        Box("Cone", "cone", new Vector3(10, 0.5f, 0), new Vector3(0.5f, 1, 0.5f));
    }
}
