// The engine's part, and no more: registers the scenes, loads the menu and plays as a person would,
// through the stand-in's input, printing what the game shows.
using System;
using System.Linq;
using UnityEngine;

public static class Program
{
    static int frames;
    static string outcome = "-";

    static GameObject Car => GameObject.FindGameObjectWithTag("car");

    static Vector2 PadCenter(string pad) => GameObject.Find(pad).GetComponent<GUITexture>().pixelInset.center;

    static string Styles(params string[] names) =>
        string.Join(" ", GUI.drawn.Where(d => d.style != null && names.Contains(d.style.name)).Select(d => d.style.name).DefaultIfEmpty("-"));

    // Speeds the car up by its motor torque and slows it by its brakes and rolling, as the engine's
    // physics would, and moves it by that velocity, and the trailer with it while hitched.
    static void Physics()
    {
        GameObject car = Car, trailer = GameObject.FindGameObjectWithTag("trailer");
        WheelCollider wheel = car.GetComponent<Car>().frontRight;
        float speed = car.rigidbody.velocity.z, slow = (wheel.brakeTorque > 0 ? 10 : 1) * Time.deltaTime;
        speed = Math.Abs(speed) <= slow ? 0 : speed - Math.Sign(speed) * slow;
        speed = Math.Clamp(speed + wheel.motorTorque / 4 * Time.deltaTime, -5, 5);
        car.rigidbody.velocity = new Vector3(0, 0, speed);
        car.transform.position += car.rigidbody.velocity * Time.deltaTime;
        bool hitched = GameObject.FindGameObjectWithTag("game").GetComponent<Game>().connected;
        trailer.rigidbody.velocity = hitched ? car.rigidbody.velocity : Vector3.zero;
        trailer.transform.position += trailer.rigidbody.velocity * Time.deltaTime;
    }

    static void Play(int count)
    {
        for (int i = 0; i < count && Application.loadedLevel == 2; i++)
        {
            Physics();
            Engine.Frame();
            if (Application.loadedLevel != 2) break;
            string shown = Styles("crashed", "outoftime", "cargolost", "clear");
            if (++frames % 50 != 0 && shown == outcome) continue;
            outcome = shown;
            var time = GUI.drawn.FirstOrDefault(d => d.style?.name == "time");
            Console.WriteLine($"{frames / 50f,5:F2}s  time {time?.text}  park: {Styles("cnpark", "cpark", "tnpark", "tpark")}  " +
                $"connect pad: {GameObject.Find("Connect Pad").GetComponent<GUITexture>().texture.name}  " +
                $"outcome: {shown}");
        }
    }

    public static void Main()
    {
        Engine.Reset();
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame();
        Drawn button = GUI.drawn.First(d => d.kind == "Button");
        Console.WriteLine($"menu: button \"{button.text}\" at {button.rect}; clicking it");
        Engine.Click(button.rect.center);
        Engine.Frame();
        while (Application.loadedLevel == 1)
        {
            Engine.Frame();
            var label = GUI.drawn.FirstOrDefault(d => d.kind == "Label");
            Console.WriteLine("loading: " + (label?.text ?? "level loaded"));
        }
        Console.WriteLine("level " + Application.loadedLevel + ": hitching the trailer");
        Input.BeginTouch(1, PadCenter("Connect Pad"));
        Play(2);
        Input.EndTouch(1);
        Play(48);
        Console.WriteLine("holding the Gas Pad");
        Input.BeginTouch(2, PadCenter("Gas Pad"));
        while (Application.loadedLevel == 2 && Car.transform.position.z < 18)
            Play(1);
        Input.EndTouch(2);
        Console.WriteLine($"braking at z {Car.transform.position.z:F1}");
        Input.BeginTouch(3, PadCenter("Brake Pad"));
        Play(2);
        while (Application.loadedLevel == 2 && Car.rigidbody.velocity.z > 0)
            Play(1);
        Input.EndTouch(3);
        Console.WriteLine($"at rest at z {Car.transform.position.z:F1}, trailer at z {GameObject.FindGameObjectWithTag("trailer").transform.position.z:F1}");
        Play(50 * 10);
        Console.WriteLine($"level loaded at the end: {Application.loadedLevel}");
        Console.WriteLine(Engine.errors.Count == 0 ? "no exception" : Engine.errors.Count + " exception(s)");
    }
}
