using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh start of the program for one test: a fresh save, the scripts' static flags back at their
/// first values, a fixed roll, and the host's own commands to play it.
/// </summary>
public class Play
{
    readonly Host host;
    public readonly StringWriter output = new StringWriter();

    public Play(int seed = 1, bool tutorialDone = true)
    {
        PlayerPrefs.DeleteAll();
        foreach (FieldInfo f in typeof(blocks).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where(f => !f.IsLiteral && !f.IsInitOnly))
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        playerAll.hp = 3;
        blocksStand.cold = 1;
        blocksStand.testJump = true;
        Console.SetOut(output);
        UnityEngine.Random.InitState(seed);
        host = new Host();
        if (tutorialDone) PlayerPrefs.SetInt("newGameGame", 2);
    }

    public Play Do(params string[] lines)
    {
        foreach (string line in lines) host.Run(line);
        return this;
    }

    public Play Game() => Do("tap startGame", "wait 2");

    /// <summary>Knocks the block down and lands it on the tower.</summary>
    public Play Land() => Do("swipe target 5", "wait 0.5", "touch falling base", "wait 2.5");

    /// <summary>Waits for the block's next shot and gives its name.</summary>
    public string Shot()
    {
        for (int i = 0; i < 120; i++)
        {
            string shot = new[] { "b(Clone)", "c(Clone)", "bb(Clone)", "e(Clone)" }.FirstOrDefault(Active);
            if (shot != null) return shot;
            Do("wait 0.1");
        }
        return null;
    }

    public int Count(string text) => output.ToString().Split('\n').Count(l => l.Trim() == text);

    public static GameObject Get(string name) => Host.Find(name, true);
    public static T Get<T>(string name) where T : Component => Get(name).GetComponent<T>();
    public static bool Active(string name) => Host.Find(name) != null;
    public static string Text(string name) => Get<Text>(name).text;
    public static int Pref(string key) => PlayerPrefs.GetInt(key);
    public static void Set(string key, int value) => PlayerPrefs.SetInt(key, value);
}
