/*
 * Wraps a Runner for tests: the constructor picks a save folder, opens the scene and keeps its
 * startup output, and Do sends further commands and appends what they print. Static helpers find
 * engine objects by name, read fields through Scenes.Field and compare floats within a tolerance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs a scene that the example builds, with a fresh save folder unless one is given.</summary>
class Play
{
    public readonly Runner Runner;
    public readonly string Data;
    public readonly List<string> Out = new List<string>();

    public Play(string scene, bool android = false, string data = null)
    {
        // A GUID in "N" format has no dashes, so each Play gets its own folder under steps-tests
        // unless a folder is passed in.
        Data = data ?? Path.Combine(Path.GetTempPath(), "steps-tests", Guid.NewGuid().ToString("N"));
        Runner = new Runner(Data, android);
        Out.AddRange(Runner.Open(scene));
    }

    /// <summary>Runs the commands; returns what they printed.</summary>
    public List<string> Do(params string[] commands)
    {
        // ToList runs the commands at once and in order, even if the caller ignores the result.
        var printed = commands.SelectMany(c => Runner.Do(c)).ToList();
        Out.AddRange(printed);
        return printed;
    }

    /// <summary>
    /// First throws if no object has this name.
    /// </summary>
    public static GameObject Obj(string name) => Engine.Objects.First(o => o.name == name);
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();

    public static T Field<T>(object target, string name) => (T)Scenes.Field(target.GetType(), name).GetValue(target);

    /// <summary>
    /// The bound is inclusive: with expected 1 and the default 0.01, an actual value of 0.99
    /// passes.
    /// </summary>
    public static void Near(float expected, float actual, float within = 0.01f) =>
        Assert.True(Math.Abs(expected - actual) <= within, $"expected {expected} but was {actual}");
}
