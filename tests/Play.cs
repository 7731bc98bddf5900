using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as example/ does: the engine reset, a scene from example/'s builder, then frames
/// with input. Standard error, where the engine writes the exceptions of scripts, is kept in Errors.
/// </summary>
static class Play
{
    public static StringWriter Errors;

    public static void Load(string scene)
    {
        Console.SetOut(TextWriter.Null);
        Console.SetError(Errors = new StringWriter());
        Engine.Reset();
        Engine.Builder = Scenes.Build;
        SceneManager.LoadScene(scene);
        Engine.Step(2);
    }

    public static PlayerController Player { get { return GameObject.Find("Player").GetComponent<PlayerController>(); } }
    public static string Scene { get { return SceneManager.GetActiveScene().name; } }
    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Get<Text>(name).text; }
    public static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

    public static void Frames(int count, params string[] buttons)
    {
        Engine.Press(buttons);
        Engine.Step(count);
    }

    public static void Walk(string axis, float value, int frames)
    {
        Engine.SetAxis(axis, value);
        Engine.Step(frames);
        Engine.SetAxis(axis, 0);
    }

    public static void Place(float x, float y)
    {
        GameObject player = GameObject.Find("Player");
        player.transform.position = new Vector3(x, y, 0);
        player.GetComponent<Rigidbody2D>().velocity = new Vector2();
    }

    /// <summary>Places the Player so that its attack area, on its left, covers the named object.</summary>
    public static void Beside(string name)
    {
        Vector3 at = GameObject.Find(name).transform.position;
        Place(at.x + 2, at.y - 1);
    }

    /// <summary>The named object, just removed, stays gone when its scene loads again and is back on the next day.</summary>
    public static void GoneForTheDay(string name)
    {
        string scene = Scene;
        Assert.Null(GameObject.Find(name));
        SceneManager.LoadScene(scene);
        Frames(2);
        Assert.Null(GameObject.Find(name));
        Player.setCurrTime(0);
        Frames(2);
        SceneManager.LoadScene(scene);
        Frames(2);
        Assert.NotNull(GameObject.Find(name));
    }

    /// <summary>One swing that deals the given damage: Attack sets the weapon's own, so it is set after.</summary>
    public static void Hit(int damage, int frames = 60)
    {
        Frames(1, "Attack");
        Player.setAttackDamage(damage);
        Frames(frames);
    }
}
