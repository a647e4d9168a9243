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
        Engine.Reset(data);
        before?.Invoke();
        Host.Start(scene, data);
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
    protected static void Run(params string[] commands) { foreach (string c in commands) Host.Execute(c); }
}
