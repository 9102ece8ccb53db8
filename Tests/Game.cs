// Drives the game through the host's own scenes and commands, from fresh PlayerPrefs and a fresh GameManager.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    static StringWriter log;

    public static void Start(params (string key, int value)[] prefs)
    {
        typeof(GameManager).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        ShowAds.Instance.isFirstTime = false;
        PlayerPrefs.DeleteAll();
        foreach ((string key, int value) in prefs)
            PlayerPrefs.SetInt(key, value);
        Console.SetOut(log = new StringWriter());
        Host.Start();
    }

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Host.Run(command);
    }

    // The log since the last call.
    public static string Log()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    public static GameManager State { get { return GameManager.Instance; } }
    public static GameScript Script { get { return Get<GameScript>("GameScene"); } }
    public static GameObject Find(string name) { return GameObject.Find(name); }
    public static T Get<T>(string name) { return Find(name).GetComponent<T>(); }
    public static string Text(string name) { return Find(name).GetComponent<Text>()?.text ?? Get<TextMeshProUGUI>(name).text; }
    public static bool Active(GameObject go) { return go.activeInHierarchy; }
    public static T Field<T>(object target, string name) { return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target); }
    public static int Bullets { get { return Find("gun").transform.Cast<Transform>().Count(t => t.tag == "bullet"); } }

    public static void Play() { Run("send GameScene PlayFunction", "frames 90"); }

    // The 8 platforms of the current stage, bottle by bottle.
    public static void ClearPlatforms()
    {
        for (int i = 0; i < 8; i++)
            Run("hold 80", "hit bottle 16", "frames 90");
    }
}
