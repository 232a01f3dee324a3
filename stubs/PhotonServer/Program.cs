// Stand-in for the Photon cloud's game server: one small server on loopback that the game's
// Photon client stand-in connects to. The address is in PhotonServerSettings.json beside it,
// and PHOTON_PORT overrides the port.
using System;
using System.Threading;

public static class Program
{
    public static void Main()
    {
        ServerSettings settings = ServerSettings.Load();
        GameServer server = new GameServer(settings.Host, settings.Port);
        server.Start();
        Console.WriteLine("Photon server stand-in listening on " + settings.Host + ":" + server.Port);
        Thread.Sleep(Timeout.Infinite);
    }
}
