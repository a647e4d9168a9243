using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the Player does, in a fresh data folder and with the game's statics as at
/// load, and fails the test when the game logged an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    static readonly List<(FieldInfo field, object value)> statics = typeof(GamePlayMainScript).Assembly.GetTypes()
        .Where(t => !t.IsGenericTypeDefinition)
        .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
        .Where(f => !f.IsLiteral && !f.IsInitOnly)
        .Select(f => (f, f.GetValue(null))).ToList();

    protected readonly string data = Path.Combine(Path.GetTempPath(), "riddle-test-" + Guid.NewGuid().ToString("N"));
    protected bool exceptionsExpected;

    protected void Start(string scene, Action before = null)
    {
        foreach ((FieldInfo field, object value) in statics) field.SetValue(null, value);
        Engine.Print = null;
        Host.Reset(data);
        before?.Invoke();
        Host.Load(scene);
    }

    public void Dispose()
    {
        if (Directory.Exists(data)) Directory.Delete(data, true);
        if (!exceptionsExpected) Assert.Empty(Engine.Exceptions);
    }

    protected static GameObject Find(string name) => Host.Find(name) ?? throw new Xunit.Sdk.XunitException("no active " + name);
    protected static bool Shown(string name) => Host.Find(name) != null;
    protected static T Get<T>(string name) => Find(name).GetComponent<T>();
    protected static string TextOf(string name) => Get<Text>(name)?.text ?? Get<TextMesh>(name).text;
    protected static bool Logged(string text) => Engine.Output.Any(l => l.Contains(text));
    protected static int Count(string text) => Engine.Output.Count(l => l.Contains(text));
    /// <summary>Taps, in order, a keyboard key holding each letter of the word.</summary>
    protected static void Type(string word)
    {
        foreach (char letter in word)
            Host.Tap(Engine.ActiveObjects().First(g => g.name.StartsWith("Key") && g.transform.childCount == 6 &&
                g.transform.GetChild(4).GetComponent<TextMesh>().text == letter.ToString()).name);
    }

    /// <summary>The letters shown in the answer slots, '_' for an empty one.</summary>
    protected static string Slots() => string.Concat(Find("Letters").transform.Cast<Transform>()
        .Select(t => t.GetChild(2).GetComponent<TextMesh>().text is string l && l != "" ? l : "_"));

    protected static void Run(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
}
