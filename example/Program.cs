using System;
using System.Globalization;
using System.IO;
using System.Threading;

/// <summary>
/// The start: builds the game's scene, then runs the commands of the file named as the argument,
/// or of standard input, one a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        Scene.Build();
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        bool echo = args.Length > 0 || Console.IsInputRedirected;
        string line;
        while ((line = input.ReadLine()) != null)
        {
            if (echo && line.Trim().Length > 0)
                Console.WriteLine("> " + line.Trim());
            Commands.Run(line);
        }
    }
}
