using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>A game against its own server stand-in on loopback.</summary>
public abstract class NetworkTest : GameTest
{
    protected readonly GameServer server = new GameServer("127.0.0.1", 0);

    protected NetworkTest()
    {
        server.Start();
        PhotonNetwork.PhotonServerSettings.Port = server.Port;
    }

    public override void Dispose()
    {
        server.Stop();
        base.Dispose();
    }

    /// <summary>Runs frames until the condition holds, for at most 20 seconds.</summary>
    protected void Until(Func<bool> condition, string what)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (!condition())
        {
            Assert.True(clock.Elapsed.TotalSeconds < 20, "waited in vain for " + what);
            player.Frame();
            Thread.Sleep(5);
        }
    }

    protected bool Drawn(string text) { return Host.Controls.Any(c => c.Text == text); }

    protected void OpenLobby()
    {
        OpenShowroom();
        Run("click LoadLevel_MCM_Lobby");
        Until(() => Drawn("Join or Create Room"), "the lobby");
    }
}

/// <summary>Another player: the start, run as its own process against the same server.</summary>
public sealed class OtherPlayer : IDisposable
{
    readonly Process game;
    readonly StringBuilder output = new StringBuilder();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "other-" + Guid.NewGuid() + ".json");

    public OtherPlayer(int port, string savedChoices)
    {
        File.WriteAllText(prefs, savedChoices);
        ProcessStartInfo start = StartInfo(prefs);
        start.Environment["PHOTON_PORT"] = port.ToString();
        game = Process.Start(start);
        game.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
        game.BeginOutputReadLine();
    }

    /// <summary>The start, run with its input and output redirected and these saved choices.</summary>
    public static ProcessStartInfo StartInfo(string prefs)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "exec \"" + typeof(Player).Assembly.Location + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Path.GetDirectoryName(typeof(Player).Assembly.Location),
        };
        start.Environment["PLAYER_PREFS"] = prefs;
        return start;
    }

    public string Output { get { lock (output) return output.ToString(); } }

    public void Send(params string[] commands)
    {
        foreach (string command in commands) game.StandardInput.WriteLine(command);
        game.StandardInput.Flush();
    }

    /// <summary>Asks for the screen until a whole one shows the text, for at most 20 seconds.</summary>
    public string WaitFor(string text)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 20)
        {
            Send("show", "wait 0.2");
            Thread.Sleep(300);
            // Each screen ends with a blank line, so the last piece may still be coming.
            string[] screens = Output.Split("\n\n");
            string screen = screens.Take(screens.Length - 1).LastOrDefault(s => s.Contains(text));
            if (screen != null) return screen;
        }
        throw new Xunit.Sdk.XunitException("the other player never showed " + text + "\n" + Output);
    }

    public void Dispose()
    {
        if (!game.HasExited) game.Kill();
        game.Dispose();
        File.Delete(prefs);
    }
}
