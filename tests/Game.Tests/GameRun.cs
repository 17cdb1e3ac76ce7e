using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh game a test: the example program in its own process, fed the same input lines as a
/// player types, against the server stand-in that the test runs in its own process.
/// </summary>
public static class GameRun
{
    public const string Login = "Camera/CenterAnchor/Login(Clone)/Tab/";

    /// <summary>Input lines that log in with the account, from the start screen.</summary>
    public static string[] LogIn(string account)
    {
        return new[]
        {
            "click " + Login + "LoginStart/Btn/GameEnter",
            "type " + Login + "AccountLogin/Account/Input " + account,
            "click " + Login + "AccountLogin/Btn/Login",
            "wait 5",
        };
    }

    /// <summary>Plays the lines (a test's own activation first, when it names an account) and returns what the game printed.</summary>
    public static string Play(string activatedAccount, params string[] lines)
    {
        GameServer.Server.Start();
        try
        {
            if (activatedAccount != null)
            {
                GameServer.Server.ActivateAccount(activatedAccount);
            }
            ProcessStartInfo start = new ProcessStartInfo("dotnet")
            {
                WorkingDirectory = RepositoryFolder(),
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                UseShellExecute = false,
            };
            start.ArgumentList.Add(typeof(GameHost).Assembly.Location);
            start.ArgumentList.Add("--no-server");
            using (Process game = Process.Start(start))
            {
                game.StandardInput.WriteLine(string.Join("\n", lines));
                game.StandardInput.WriteLine("quit");
                string output = game.StandardOutput.ReadToEnd();
                game.WaitForExit();
                return output;
            }
        }
        finally
        {
            GameServer.Server.Stop();
        }
    }

    static string RepositoryFolder()
    {
        string folder = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(folder, "Game.sln")))
        {
            folder = Path.GetDirectoryName(folder);
        }
        return folder;
    }
}
