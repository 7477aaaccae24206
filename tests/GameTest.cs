using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots the game afresh, with PlayerPrefs in a file of its own, and types what a user
/// would.
/// </summary>
public abstract class GameTest
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "program-test-prefs.txt");
    protected readonly CommandRunner runner = new CommandRunner(TextWriter.Null);
    protected string booted;

    protected GameTest()
    {
        File.Delete(prefs);
        PlayerPrefs.FilePath = prefs;
        Boot();
    }

    protected void Boot(int width = 854, int height = 480)
    {
        booted = runner.Boot(width, height);
    }

    protected string Run(params string[] commands)
    {
        string printed = "";
        foreach (string command in commands)
        {
            printed += runner.Run(command);
        }
        return printed;
    }

    protected string Show()
    {
        return Run("show");
    }

    protected string OpenMenu()
    {
        return Run("click StartPanel.btnPlay", "click Sign.btnClose");
    }

    protected string StartLevel()
    {
        OpenMenu();
        return Run("click MenuPanel.btnPlay", "click MapPanel.btnPlay");
    }

    /// <summary>
    /// What a call made as a shot or a blast would prints.
    /// </summary>
    protected static string Printed(System.Action call)
    {
        System.Action<string> output = Engine.Output;
        string printed = "";
        Engine.Output = line => printed += line + "\n";
        call();
        Engine.Output = output;
        return printed;
    }

    protected static GameObject Find(string name)
    {
        return Engine.Live().Find(g => g.name == name);
    }
}
