using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the scene "Main" as the start loads it, through the start's command handler, unpaced, and
/// keeps what it prints.
/// </summary>
internal static class Play
{
    private static StringWriter output;

    public static Globals Globals => global::Globals.Instance;

    public static Transform Player => GameObject.Find("Player").transform;

    /// <summary>
    /// Loads a fresh game with a fixed layout and runs its first frame; returns what it printed.
    /// </summary>
    public static string Start(Action beforeFirstFrame = null)
    {
        // timeScale survives a load, so a test that ended paused would stop the next one.
        Time.timeScale = 1f;
        UnityEngine.Random.InitState(7);
        output = new StringWriter();
        Console.SetOut(output);
        Program.Start();
        beforeFirstFrame?.Invoke();
        Commands.Run(new StringReader(""), false);
        return output.ToString();
    }

    /// <summary>
    /// Carries out the commands; returns what they printed.
    /// </summary>
    public static string Do(params string[] commands)
    {
        var from = output.GetStringBuilder().Length;
        foreach (var command in commands)
        {
            Commands.Handle(command);
        }
        return output.ToString().Substring(from);
    }

    public static List<GameObject> Coins() => World.objects.Where(o => o.tag == "Coin" && o.activeInHierarchy).ToList();

    /// <summary>
    /// The last screen printed.
    /// </summary>
    public static string LastScreen(string printed) => printed.Substring(printed.LastIndexOf("Player at"));

    public static void PutPlayer(float x, float z) => Player.position = new Vector3(x, 0f, z);
}
