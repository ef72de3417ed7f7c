using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test from a clean engine, with the example's scenes registered, and gives the
/// host's events as short calls.
/// </summary>
public abstract class GameTest
{
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(output);
        Host.Reset();
        PlayerPrefs.DeleteAll();
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        TsAdsManager.FirstTimeFlag = false;
        RCC_Settings.instance = new RCC_Settings();
        Scenes.Register();
    }

    protected string Out => output.ToString();

    /// <summary>Loads the scene at the end of a frame, then runs the frame in which its scripts start.</summary>
    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Step();
        Host.Step();
    }

    /// <summary>The menu, with the ads manager's fields changed before its first frame.</summary>
    protected static void Menu(Action<TsAdsManager> ads = null)
    {
        Application.LoadLevel("menu");
        Host.Step();
        ads?.Invoke(C<TsAdsManager>("AdsManager"));
        Host.Step();
    }

    /// <summary>The play screen, reached from the menu through vehicle selection, as the game reaches it.</summary>
    protected static play StartPlay(int seed = 1, Action<TsAdsManager> ads = null)
    {
        UnityEngine.Random.InitState(seed);
        Menu(ads);
        Load("vehicleselection");
        Tap("Select");
        Host.Step();
        Host.Step();
        return play.playScript;
    }

    protected static void Wait(float seconds)
    {
        for (var i = (int)Math.Round(seconds * 30); i > 0; i--) Host.Step();
    }

    protected static GameObject O(string name) => Host.Named(name);
    protected static GameObject O(string parent, string child) => O(parent).transform.Find(child).gameObject;
    protected static T C<T>(string name) => O(name).GetComponent<T>();
    protected static void Tap(string name) => Host.Tap(GameObject.Find(name));
    protected static Vector3 At(string name) => O(name).transform.localPosition;
    protected static Vector3 Scale(string name) => O(name).transform.localScale;
    protected static string Text(string name) => C<tk2dTextMesh>(name).text;
    protected static bool Active(string name) => O(name).activeSelf;
    protected static GameObject Car => play.playScript.mainPlayer;
    protected static bool Frozen => Car.GetComponent<Rigidbody>().isKinematic;
    protected static tk2dClippedSprite Fuel => O("FuelBar", "Filling").GetComponent<tk2dClippedSprite>();
}
