using System;

/// <summary>Starts in the scene named on the command line (StartMenu by default) and plays the typed commands.</summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Host.Start(args.Length > 0 ? args[0] : "StartMenu");
        string line;
        while ((line = Console.ReadLine()) != null) Host.Command(line);
    }
}
