using System;
using System.Collections.Generic;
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
    // A new player's DataCentre, as the process began: a type initializer does not run twice.
    static readonly Dictionary<FieldInfo, object> NewPlayer = typeof(DataCentre).GetFields().ToDictionary(f => f, f => Copy(f.GetValue(null)));

    static object Copy(object value)
    {
        return value is Array array ? array.Clone() : value;
    }

    public static void Fresh()
    {
        Host.Reset();
        foreach (KeyValuePair<FieldInfo, object> field in NewPlayer)
            field.Key.SetValue(null, Copy(field.Value));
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
