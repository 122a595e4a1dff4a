using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the game as the host joins it, from a fresh engine, fresh singletons and empty saves.
/// </summary>
public static class Play
{
    private static readonly List<(FieldInfo field, object value)> statics = Snapshot();

    // The game's statics as they stand before anything runs, so that each test starts from them.
    private static List<(FieldInfo, object)> Snapshot()
    {
        List<(FieldInfo, object)> found = new List<(FieldInfo, object)>();
        foreach (Type type in typeof(GameStateManager).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
        {
            RuntimeHelpers.RunClassConstructor(type.TypeHandle);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly)
                    found.Add((f, f.GetValue(null)));
        }
        return found;
    }

    /// <summary>Starts the host without running a frame, so a test can lay saved data first.</summary>
    public static void Start(bool editor = false, string dataFolder = null)
    {
        foreach ((FieldInfo field, object value) in statics)
            field.SetValue(null, value);
        GameHost.Start(editor, dataFolder);
        UnityEngine.Random.InitState(3);
    }

    /// <summary>Runs frames until the start scene is up and started.</summary>
    public static void Boot(bool editor = false, string dataFolder = null, bool start = true)
    {
        if (start)
            Start(editor, dataFolder);
        Until(() => Scene == 1, 10);
        Engine.Frame();
    }

    public static int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    public static void Until(Func<bool> done, float seconds)
    {
        for (int i = 0; i < seconds / Engine.FrameTime && !done(); i++)
            Engine.Frame();
        Assert.True(done(), "not reached within " + seconds + " s");
    }

    public static void Tap(string name)
    {
        int before = Engine.Printed.Count;
        GameHost.Tap(name);
        Assert.DoesNotContain(Engine.Printed.Skip(before), l => l.StartsWith("[host]"));
    }

    /// <summary>Taps a button that changes the scene, then runs the frames of the fade out until the
    /// scene has loaded, and one more, in which it starts.</summary>
    public static void ChangeScene(string name)
    {
        bool loaded = false;
        UnityAction<Scene, LoadSceneMode> onLoaded = (scene, mode) => loaded = true;
        SceneManager.sceneLoaded += onLoaded;
        Tap(name);
        Until(() => loaded, 3);
        SceneManager.sceneLoaded -= onLoaded;
        Engine.Frame();
    }

    public static T Find<T>(string name)
    {
        GameObject g = GameObject.Find(name);
        Assert.True(g != null, name + " is not shown");
        return g.GetComponent<T>();
    }

    public static string Text(string name)
    {
        return Find<Text>(name).text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static int Points
    {
        get { return GameManager.Instance.Points; }
    }

    /// <summary>From the start scene through the choose scene into a round.</summary>
    public static void Round()
    {
        ChangeScene("Play");
        ChangeScene("Start");
        Assert.Equal(3, Scene);
    }

    public static GameObject Car
    {
        get { return Engine.Objects.First(g => g.tag == "Car"); }
    }

    /// <summary>Keeps the car out of every obstacle's way for the given time, then brings it back to
    /// the middle of the road, where it crashes.</summary>
    public static void RideTo(int points)
    {
        Transform car = Car.transform;
        car.position = new Vector3(100, car.position.y, 0);
        Until(() => Points >= points, 120);
        car.position = new Vector3(0, car.position.y, 0);
        Until(() => Shown("Game Over Popup"), 60);
    }

    public static PlayerData Saved()
    {
        return Serializer.Load<PlayerData>(PlayerPrefs.GetString("PlayerData"));
    }

    public static void SaveLocal(PlayerData data)
    {
        PlayerPrefs.SetString("PlayerData", Serializer.Save(data));
    }

    /// <summary>What the Play Games stand-in's achievements UI shows for one achievement.</summary>
    public static string Achievement(string id)
    {
        int before = Engine.Printed.Count;
        GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
        string line = Engine.Printed.Skip(before).FirstOrDefault(l => l.StartsWith("[achievement] " + id + ":"));
        return line == null ? "none" : line.Substring(line.IndexOf(": ") + 2);
    }

    public static string TempFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    public static List<string> PrintedSince(int index)
    {
        return Engine.Printed.Skip(index).ToList();
    }
}
