using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh player with empty PlayerPrefs and reads what it prints.</summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        MApplication.instance.pause = false;
        Console.SetOut(output);
    }

    protected string Printed { get { return output.ToString(); } }

    /// <summary>The example's commands, one a line; returns what they print.</summary>
    protected string Run(params string[] commands)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string command in commands)
            Host.Command(command);
        return output.ToString().Substring(from);
    }

    /// <summary>From the start of the game to the first level, where the character stands.</summary>
    protected string StartLevel()
    {
        Host.Start();
        return Run("wait 0.1", "click Play", "click level1", "wait 1");
    }

    /// <summary>Hops at 0.6 s across the sidewalk parts, which nothing crosses.</summary>
    protected static string[] Sidewalks = Enumerable.Repeat(new[] { "tap", "wait 0.6" }, 9).SelectMany(c => c).ToArray();

    protected static List<T> All<T>()
    {
        return Engine.objects.SelectMany(o => o.components.OfType<T>()).ToList();
    }
}
