using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using GameServer;
using Microsoft.AspNetCore.Builder;

/// <summary>
/// Base of the tests that run the game: the server stand-in on 127.0.0.1 (one for the run), a
/// fresh PlayerPrefs folder (deleted after the test) and the host as the program builds it.
/// </summary>
public abstract class GameTest : IDisposable
{
    private static WebApplication server;

    protected readonly StringWriter output = new StringWriter();
    protected readonly Host host;
    private readonly string prefs;

    protected GameTest()
    {
        if (server == null)
        {
            server = GameServerApp.Start("http://127.0.0.1:0");
        }
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", server.Urls.First() + "/");
        prefs = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", prefs);
        GameConst.dataGame = new DataGame();
        GameConst.username = string.Empty;
        GameConst.isLogin = false;
        host = new Host(output);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", null);
        if (Directory.Exists(prefs))
        {
            Directory.Delete(prefs, true);
        }
    }

    /// <summary>
    /// Runs the host's commands and returns what they printed.
    /// </summary>
    protected string Run(params string[] lines)
    {
        string before = output.ToString();
        foreach (string line in lines)
        {
            host.Execute(line);
        }
        return output.ToString().Substring(before.Length);
    }

    /// <summary>
    /// An address on this machine where nothing listens: a call to it fails as with no connection.
    /// </summary>
    protected static string ClosedPortUrl()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return "http://127.0.0.1:" + port + "/";
    }

    /// <summary>
    /// Registers a new account and signs in with it through the host; returns its e-mail.
    /// </summary>
    protected string SignUpAndLogin()
    {
        string email = "player" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
        Run("api Post_Register " + email + " Player secret1 \"\" 0500000000 01/01/2000 1 AE", "login " + email + " secret1");
        return email;
    }
}
