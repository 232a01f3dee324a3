// Stand-in for Photon's server settings, read by the client stand-in and by the game server
// stand-in alike: the server's address and the application's id.
using System;
using System.IO;
using System.Text.Json;

/// <summary>The server's address and the application's id, from PhotonServerSettings.json; PHOTON_PORT overrides the port.</summary>
public class ServerSettings
{
    public string AppID { get; set; } = "";
    public string Host { get; set; } = "127.0.0.1";
    public int Port { get; set; } = 5055;

    public static ServerSettings Load()
    {
        string file = Path.Combine(AppContext.BaseDirectory, "PhotonServerSettings.json");
        ServerSettings settings = File.Exists(file) ? JsonSerializer.Deserialize<ServerSettings>(File.ReadAllText(file)) : new ServerSettings();
        string port = Environment.GetEnvironmentVariable("PHOTON_PORT");
        if (!string.IsNullOrEmpty(port)) settings.Port = int.Parse(port);
        return settings;
    }
}

