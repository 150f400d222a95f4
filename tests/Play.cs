using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Billing;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays a fresh scene built by the start's own code, driven by the start's commands.
/// </summary>
public static class Play
{
    // A new player's DataCentre, kept at the first Fresh: invoking a type initializer again does
    // not run it on .NET.
    static readonly FieldInfo[] data = typeof(DataCentre).GetFields();
    static readonly object[] newPlayer = data.Select(f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null)).ToArray();

    public static void Fresh()
    {
        Host.Reset();
        for (int i = 0; i < data.Length; i++)
            data[i].SetValue(null, newPlayer[i] is Array a ? a.Clone() : newPlayer[i]);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AppStore.AnswerPaidInTest(false);
        Scene.Build();
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    public static string Run(params string[] lines)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            foreach (string line in lines)
                Commands.Run(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    public static GameObject Find(string path)
    {
        return Commands.Find(path);
    }

    public static T Get<T>(string path)
    {
        return Commands.Find(path).GetComponent<T>();
    }
}
