using System;

/// <summary>
/// The player: `dotnet run --project host [width height]`, then one command a line.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        int width = args.Length > 1 ? int.Parse(args[0]) : 854;
        int height = args.Length > 1 ? int.Parse(args[1]) : 480;
        CommandRunner runner = new CommandRunner(Console.Out);
        runner.Boot(width, height);
        string line;
        while (!runner.Quit && (line = Console.ReadLine()) != null)
        {
            runner.Run(line);
        }
    }
}
