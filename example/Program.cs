// The example's entry point: `dotnet run --project example [-- --prefs FILE]`, commands on
// standard input, one a line.
using System;

public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = "playerprefs.txt";
        for (int i = 0; i + 1 < args.Length; i++)
            if (args[i] == "--prefs") prefs = args[i + 1];
        new Host(Console.Out, prefs).Run(Console.In);
    }
}
