using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The engine stand-in is static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a new host with the game's scenes registered.
public abstract class HostTest
{
    protected HostTest()
    {
        Host.Reset();
        Scenes.Register();
    }

    // A scene of the test's own, built as a scene file would be.
    protected static void Scene(System.Action build)
    {
        Host.AddScene("Test", build);
        Host.LoadScene("Test");
    }

    protected static GameObject Make(string name, Vector3 position = default(Vector3), string tag = "Untagged")
    {
        GameObject o = new GameObject(name);
        o.transform.position = position;
        o.tag = tag;
        return o;
    }

    protected static T Make<T>(string name, Vector3 position = default(Vector3)) where T : Component, new()
    {
        return Make(name, position).AddComponent<T>();
    }

    protected static GameObject Box(GameObject o, bool trigger = false)
    {
        o.AddComponent<Collider>().isTrigger = trigger;
        return o;
    }

    protected static T Find<T>() where T : Object { return Object.FindObjectOfType<T>(); }

    // GamePlay at a level, after the main menu as in the game.
    protected static void Play(int level)
    {
        Host.LoadScene("Main Menu");
        PlayerPrefs.SetInt("Level", level);
        Host.LoadScene("GamePlay");
        Host.Frame();
    }

    protected static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.01f)
    {
        Assert.True((expected - actual).magnitude < tolerance, "expected " + expected + ", was " + actual);
    }

    protected static List<string> Android() { return Host.Log.FindAll(line => line.StartsWith("Android ")); }
}
