using System;
using System.IO;
using System.Linq;
using System.Reflection;
using RPGCharacterAnims;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays as a new user would: a fresh start of host/ with its own prefs file, typed
/// commands, and what the scenes then show.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
        Restart();
    }

    /// <summary>
    /// Starts host/ again as a new process would: the scripts' statics are cleared, the prefs kept.
    /// </summary>
    protected static void Restart()
    {
        var types = typeof(PlayerController).Assembly.GetTypes().Concat(new[] { typeof(RPGCharacterController), typeof(UIData) });
        foreach (var field in types.SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).Where(f => !f.IsInitOnly && !f.IsLiteral))
            field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
        Host.Open();
    }

    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    protected static string Output(params string[] lines)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { Run(lines); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>
    /// From the splash: choose the level, pass through the shop, and play through the loading screen.
    /// </summary>
    protected static void PlayLevel(int level) =>
        Run("wait 4", "press Menu setLevel " + level, "press Menu gotoLevel shop", "press Shop gotoLevel Loading", "wait 1.2");

    protected static void Swing(string target, int times)
    {
        for (int i = 0; i < times; i++) Run("swing", "touch Sword " + target);
    }

    protected static GameObject Find(string name) => Host.Find(name);
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name).text;
    protected static bool Shown(string name) => Find(name).activeInHierarchy;
    protected static string Prefs => File.ReadAllText(PlayerPrefs.path);
}
