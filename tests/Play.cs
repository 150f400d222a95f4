using System;
using System.IO;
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
    // A new player's DataCentre, taken before any test runs: the runtime does not run a type
    // initializer twice, so each fresh scene puts these values back (arrays copied).
    static readonly FieldInfo[] dataFields = typeof(DataCentre).GetFields();
    static readonly object[] newPlayer = Array.ConvertAll(dataFields, f => Copy(f.GetValue(null)));

    static object Copy(object value)
    {
        return value is Array array ? array.Clone() : value;
    }

    public static void Fresh()
    {
        Host.Reset();
        for (int i = 0; i < dataFields.Length; i++)
            dataFields[i].SetValue(null, Copy(newPlayer[i]));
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

    public static bool Active(string path)
    {
        return Find(path).activeInHierarchy;
    }

    public static string Text(string path)
    {
        return Get<UILabel>(path).text;
    }

    public static float X(string path)
    {
        return Find(path).transform.position.x;
    }

    /// <summary>False once the object is destroyed.</summary>
    public static bool Exists(string path)
    {
        return !Run("show " + path).StartsWith("nothing");
    }
}
