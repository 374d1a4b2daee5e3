using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class EngineTest
{
    protected EngineTest() { Engine.Reset(); }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Engine.Frame();
    }

    // Loads the example's scenes at the given one.
    protected static void Load(int level)
    {
        Scenes.Register();
        Application.LoadLevel(level);
    }

    protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);

    protected static T Field<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(o);

    protected static void Touch(int finger, string pad) =>
        Input.BeginTouch(finger, GameObject.Find(pad).GetComponent<GUITexture>().pixelInset.center);

    protected static string[] Shown() => GUI.drawn.Select(d => d.style?.name).ToArray();
}
