// Stand-in for the Photon cloud's game server. Clients send and receive one JSON object a line.
// It keeps lobbies per region and game version, rooms within them, relays RPCs and
// instantiations between the players of a room, and replays the buffered ones, in order, to a
// player who joins later.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;

public class GameServer
{
    class Client
    {
        public StreamWriter writer;
        public string lobby, name;
        public Room room;
        public int actor;
    }

    class Room
    {
        public string name, lobby, scene;
        public int maxPlayers, nextActor = 1, master;
        public bool visible;
        public JsonObject properties;
        public string[] lobbyProperties;
        public readonly List<Client> players = new List<Client>();
        public readonly List<JsonObject> events = new List<JsonObject>();
    }

    readonly TcpListener listener;
    readonly object gate = new object();
    readonly List<Client> clients = new List<Client>();
    readonly Dictionary<string, Room> rooms = new Dictionary<string, Room>();

    public GameServer(string host, int port)
    {
        listener = new TcpListener(IPAddress.Parse(host), port);
    }

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public void Start()
    {
        listener.Start();
        new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient tcp = listener.AcceptTcpClient();
                    new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            catch (InvalidOperationException) { }
        }) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
    }

    void Serve(TcpClient tcp)
    {
        Client client = new Client { writer = new StreamWriter(tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true } };
        try
        {
            using (StreamReader reader = new StreamReader(tcp.GetStream(), Encoding.UTF8))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                    lock (gate) Handle(client, JsonNode.Parse(line).AsObject());
            }
        }
        catch (IOException) { }
        lock (gate)
        {
            Leave(client);
            clients.Remove(client);
            UpdateLobby(client.lobby);
        }
        tcp.Close();
    }

    static void Send(Client client, JsonObject message)
    {
        try { client.writer.WriteLine(message.ToJsonString()); }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
    }

    static JsonObject Message(string op) { return new JsonObject { ["op"] = op }; }

    void Handle(Client client, JsonObject m)
    {
        string op = (string)m["op"];
        Room room;
        switch (op)
        {
            case "connect":
                // A lobby per region and game version: other versions never see these rooms.
                client.lobby = m["region"] + "/" + m["version"];
                // The appId the client sends is not checked here, whereas the Photon cloud refuses
                // a connection that names an unknown application id.
                clients.Add(client);
                Send(client, Message("joinedLobby"));
                UpdateLobby(client.lobby);
                break;
            case "create":
                string key = client.lobby + "/" + m["room"];
                if (client.room != null || rooms.ContainsKey(key))
                {
                    Send(client, Message("createFailed"));
                    break;
                }
                room = new Room
                {
                    name = (string)m["room"], lobby = client.lobby, maxPlayers = (int)m["maxPlayers"], visible = (bool)m["visible"],
                    properties = m["properties"].AsObject().DeepClone().AsObject(),
                    lobbyProperties = m["lobbyProperties"].AsArray().Select(p => (string)p).ToArray()
                };
                rooms[key] = room;
                Send(client, Message("created"));
                Enter(client, room, (string)m["name"]);
                break;
            case "join":
                rooms.TryGetValue(client.lobby + "/" + m["room"], out room);
                if (client.room != null || room == null || room.players.Count >= room.maxPlayers)
                {
                    Send(client, Message("joinFailed"));
                    break;
                }
                Enter(client, room, (string)m["name"]);
                break;
            case "scene":
                // What the master client has loaded is where the others follow.
                if (client.room != null && client.room.master == client.actor)
                {
                    client.room.scene = (string)m["name"];
                    Relay(client, m);
                }
                break;
            case "instantiate":
            case "rpc":
                if (client.room == null) break;
                if (op == "instantiate" || ((string)m["target"]).EndsWith("Buffered"))
                    client.room.events.Add(m);
                Relay(client, m);
                break;
        }
    }

    void Enter(Client client, Room room, string name)
    {
        client.room = room;
        client.name = name;
        client.actor = room.nextActor++;
        room.players.Add(client);
        if (room.players.Count == 1) room.master = client.actor;
        JsonObject joined = Message("joined");
        joined["actor"] = client.actor;
        Send(client, joined);
        SendPlayers(room);
        if (room.scene != null)
        {
            JsonObject scene = Message("scene");
            scene["name"] = room.scene;
            Send(client, scene);
        }
        foreach (JsonObject e in room.events)
            Send(client, e);
        UpdateLobby(room.lobby);
    }

    void Leave(Client client)
    {
        Room room = client.room;
        if (room == null) return;
        // The leaving player's buffered RPCs and instantiations stay in room.events and still
        // reach later joiners. Photon, under PUN's default cleanup on leave, drops a leaving
        // player's cached events.
        room.players.Remove(client);
        client.room = null;
        if (room.players.Count == 0)
        {
            rooms.Remove(room.lobby + "/" + room.name);
            return;
        }
        if (room.master == client.actor) room.master = room.players[0].actor;
        SendPlayers(room);
    }

    void SendPlayers(Room room)
    {
        JsonObject players = Message("players");
        players["master"] = room.master;
        players["list"] = new JsonArray(room.players.Select(p => (JsonNode)new JsonObject { ["actor"] = p.actor, ["name"] = p.name }).ToArray());
        foreach (Client p in room.players) Send(p, players);
    }

    void Relay(Client from, JsonObject m)
    {
        foreach (Client p in from.room.players)
            if (p != from) Send(p, m);
    }

    /// <summary>Tells everyone in a lobby the visible rooms, with the lobby's properties only, and the players online.</summary>
    void UpdateLobby(string lobby)
    {
        if (lobby == null) return;
        JsonArray list = new JsonArray();
        foreach (Room room in rooms.Values)
        {
            if (room.lobby != lobby || !room.visible) continue;
            JsonObject shown = new JsonObject();
            foreach (string p in room.lobbyProperties)
                if (room.properties.ContainsKey(p)) shown[p] = room.properties[p].DeepClone();
            list.Add(new JsonObject { ["name"] = room.name, ["players"] = room.players.Count, ["maxPlayers"] = room.maxPlayers, ["properties"] = shown });
        }
        List<Client> inLobby = clients.Where(c => c.lobby == lobby).ToList();
        JsonObject update = Message("lobby");
        update["online"] = inLobby.Count;
        update["rooms"] = list;
        foreach (Client c in inLobby) Send(c, update);
    }
}
