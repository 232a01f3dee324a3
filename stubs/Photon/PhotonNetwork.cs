// Stand-in for Photon PUN classic's client (PhotonNetwork and the types it hands out), the members
// that the game calls. It talks to the game server stand-in (stubs/PhotonServer) on loopback, one
// JSON object a line, and delivers its callbacks to the scripts on the main thread during a frame.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ExitGames.Client.Photon
{
    /// <summary>Room properties; a missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }
}

namespace Photon
{
    /// <summary>A script base that knows the PhotonView of its object.</summary>
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return PhotonView.Get(this); } }
    }
}

public enum ClientState { PeerCreated, ConnectingToMasterserver, JoinedLobby, Joined, Disconnecting }
public enum CloudRegionCode { none, eu, us }
public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered }

public class PunRPC : Attribute { }

public class PhotonPlayer
{
    public int ID;
    public string NickName;
    public bool IsLocal;
}

public class RoomOptions
{
    public byte MaxPlayers;
    public bool IsVisible = true;
    public ExitGames.Client.Photon.Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;
}

public class RoomInfo
{
    public string Name;
    public ExitGames.Client.Photon.Hashtable CustomProperties = new ExitGames.Client.Photon.Hashtable();
    public int PlayerCount;
    public byte MaxPlayers;
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    /// <summary>0 for a view that the network did not make.</summary>
    public int viewID;
    /// <summary>The player who made this networked object; null for a scene object.</summary>
    public PhotonPlayer owner;

    /// <summary>Views the network did not make are this client's; a scene object is the master client's.</summary>
    public bool isMine
    {
        get { return viewID == 0 || (owner == null ? PhotonNetwork.isMasterClient : owner.IsLocal); }
    }

    /// <summary>The view on the component's object or the nearest parent.</summary>
    public static PhotonView Get(Component component)
    {
        for (Transform t = component.transform; t != null; t = t.parent)
        {
            PhotonView view = t.GetComponent<PhotonView>();
            if (view != null) return view;
        }
        return null;
    }

    /// <summary>Calls the method on this view's object on the targeted clients.</summary>
    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (viewID != 0 && PhotonNetwork.inRoom)
            PhotonNetwork.Send(new JsonObject
            {
                ["op"] = "rpc", ["view"] = viewID, ["method"] = methodName, ["target"] = target.ToString(),
                ["args"] = new JsonArray(parameters.Select(PhotonNetwork.Encode).ToArray())
            });
        if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered)
            Call(methodName, parameters);
    }

    /// <summary>Calls the [PunRPC] methods of that name on the scripts of this view's object.</summary>
    internal void Call(string methodName, object[] parameters)
    {
        foreach (UnityEngine.MonoBehaviour script in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            // A name that no script has as a [PunRPC] method does nothing here, whereas PUN logs
            // an error for it.
            if (method != null && method.IsDefined(typeof(PunRPC), true)) method.Invoke(script, parameters);
        }
    }
}

public static class PhotonHandler
{
    /// <summary>The region that OverrideBestCloudServer saved.</summary>
    public static CloudRegionCode BestRegionCodeInPreferences
    {
        get
        {
            CloudRegionCode region;
            return Enum.TryParse(PlayerPrefs.GetString("PUNCloudBestRegion"), out region) ? region : CloudRegionCode.none;
        }
    }
}

public class NetworkingPeer
{
    public string ServerAddress { get { return PhotonNetwork.ServerAddress; } }
}

public static class PhotonNetwork
{
    class Link
    {
        public TcpClient tcp;
        public StreamWriter writer;
        public bool closing;
    }

    public static string playerName = "";
    public static bool automaticallySyncScene;
    public static readonly ServerSettings PhotonServerSettings = ServerSettings.Load();
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    static ClientState state = ClientState.PeerCreated;
    static Link link;
    static CloudRegionCode region;
    static ConcurrentQueue<KeyValuePair<Link, JsonObject>> incoming = new ConcurrentQueue<KeyValuePair<Link, JsonObject>>();
    static readonly Dictionary<int, PhotonPlayer> players = new Dictionary<int, PhotonPlayer>();
    static RoomInfo[] rooms = new RoomInfo[0];
    static int online, actor, master, lastViewId;
    static bool loadingScene;

    static PhotonNetwork()
    {
        Host.SceneLoaded += OnSceneLoaded;
    }

    public static bool connected { get { return state == ClientState.JoinedLobby || state == ClientState.Joined; } }
    public static bool connecting { get { return state == ClientState.ConnectingToMasterserver; } }
    public static ClientState connectionStateDetailed { get { return state; } }
    internal static bool inRoom { get { return state == ClientState.Joined; } }
    public static bool isMasterClient { get { return inRoom && actor == master; } }
    public static int countOfPlayers { get { return online; } }
    public static RoomInfo[] GetRoomList() { return rooms; }

    public static string ServerAddress
    {
        get { return link == null ? "" : PhotonServerSettings.Host + ":" + PhotonServerSettings.Port + " (" + region + ")"; }
    }

    public static void OverrideBestCloudServer(CloudRegionCode code)
    {
        PlayerPrefs.SetString("PUNCloudBestRegion", code.ToString());
    }

    /// <summary>Connects to the server from the settings, into the lobby of this region and game version.</summary>
    public static bool ConnectToRegion(CloudRegionCode code, string gameVersion)
    {
        if (link != null) return false;
        region = code;
        state = ClientState.ConnectingToMasterserver;
        Link l = link = new Link { tcp = new TcpClient() };
        Host.Tick -= Receive;
        Host.Tick += Receive;
        Task.Run(() =>
        {
            try
            {
                l.tcp.Connect(PhotonServerSettings.Host, PhotonServerSettings.Port);
                l.writer = new StreamWriter(l.tcp.GetStream(), new UTF8Encoding(false)) { AutoFlush = true };
            }
            catch (SocketException)
            {
                Arrive(l, new JsonObject { ["op"] = "failed" });
                return;
            }
            Write(l, new JsonObject { ["op"] = "connect", ["region"] = code.ToString(), ["version"] = gameVersion, ["appId"] = PhotonServerSettings.AppID });
            new Thread(() => Read(l)) { IsBackground = true }.Start();
        });
        return true;
    }

    /// <summary>Connects to the region that was saved as the best one.</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        CloudRegionCode saved = PhotonHandler.BestRegionCodeInPreferences;
        // This always takes the saved region, or else us. PUN instead follows the hosting choice
        // and region in its server settings, and pings the regions when none is saved.
        return ConnectToRegion(saved == CloudRegionCode.none ? CloudRegionCode.us : saved, gameVersion);
    }

    public static void Disconnect()
    {
        if (link == null) return;
        state = ClientState.Disconnecting;
        link.closing = true;
        link.tcp.Close();
        Arrive(link, new JsonObject { ["op"] = "closed" });
    }

    /// <summary>
    /// typedLobby is ignored, so every room goes into the one lobby of its region and game version,
    /// whereas PUN places the room in the lobby it is given.
    /// </summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby)
    {
        if (state != ClientState.JoinedLobby) return false;
        JsonObject properties = new JsonObject();
        foreach (KeyValuePair<object, object> p in roomOptions.CustomRoomProperties ?? new ExitGames.Client.Photon.Hashtable())
            properties[p.Key.ToString()] = Encode(p.Value);
        Send(new JsonObject
        {
            ["op"] = "create", ["room"] = roomName, ["name"] = playerName, ["maxPlayers"] = (int)roomOptions.MaxPlayers,
            ["visible"] = roomOptions.IsVisible, ["properties"] = properties,
            ["lobbyProperties"] = new JsonArray((roomOptions.CustomRoomPropertiesForLobby ?? new string[0]).Select(p => (JsonNode)p).ToArray())
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (state != ClientState.JoinedLobby) return false;
        Send(new JsonObject { ["op"] = "join", ["room"] = roomName, ["name"] = playerName });
        return true;
    }

    /// <summary>Makes this player's networked copy of a prefab from Resources, on every client of the room.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group)
    {
        if (!inRoom) return null;
        // group is ignored here, whereas PUN gives it to the object's view as the interest group
        // of its messages.
        return Spawn(prefabName, position, rotation, actor * 1000 + ++lastViewId, actor, true);
    }

    /// <summary>The master client's networked scene object, which belongs to the room.</summary>
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data)
    {
        if (!isMasterClient) return null;
        // group and data are ignored, so the object gets no instantiation data, whereas PUN hands
        // data on to the object's views.
        return Spawn(prefabName, position, rotation, ++lastViewId, 0, true);
    }

    static GameObject Spawn(string prefabName, Vector3 position, Quaternion rotation, int viewId, int ownerActor, bool announce)
    {
        if (announce)
            Send(new JsonObject
            {
                ["op"] = "instantiate", ["prefab"] = prefabName, ["view"] = viewId, ["owner"] = ownerActor,
                ["position"] = Encode(position), ["rotation"] = new JsonArray(rotation.x, rotation.y, rotation.z, rotation.w)
            });
        GameObject prefab = Resources.Load<GameObject>(prefabName);
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork: no prefab '" + prefabName + "' in Resources.");
            return null;
        }
        return UnityEngine.Object.Instantiate(prefab, go =>
        {
            go.transform.position = position;
            go.transform.rotation = rotation;
            // A prefab without a PhotonView throws on the next line, whereas PUN checks for the
            // view before instantiating, logs an error and returns null.
            PhotonView view = go.GetComponent<PhotonView>();
            view.viewID = viewId;
            view.owner = ownerActor == 0 ? null : Player(ownerActor);
        });
    }

    static PhotonPlayer Player(int id)
    {
        PhotonPlayer player;
        if (!players.TryGetValue(id, out player))
            players[id] = player = new PhotonPlayer { ID = id, NickName = id == actor ? playerName : "", IsLocal = id == actor };
        return player;
    }

    internal static JsonNode Encode(object value)
    {
        if (value is Vector3 v) return new JsonObject { ["Vector3"] = new JsonArray(v.x, v.y, v.z) };
        // Every value but a Vector3 travels as its ToString text, so other clients get an int,
        // float or bool RPC argument or room property as a string, whereas PUN keeps its type.
        return JsonValue.Create(value is string s ? s : value.ToString());
    }

    static object Decode(JsonNode node)
    {
        if (node is JsonObject o && o["Vector3"] is JsonArray a) return new Vector3((float)a[0], (float)a[1], (float)a[2]);
        return (string)node;
    }

    internal static void Send(JsonObject message)
    {
        if (link != null && link.writer != null) Write(link, message);
    }

    static void Write(Link l, JsonObject message)
    {
        try
        {
            lock (l) l.writer.WriteLine(message.ToJsonString());
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
    }

    static void Read(Link l)
    {
        try
        {
            StreamReader reader = new StreamReader(l.tcp.GetStream(), Encoding.UTF8);
            string line;
            while ((line = reader.ReadLine()) != null)
                Arrive(l, JsonNode.Parse(line).AsObject());
        }
        catch (IOException) { }
        catch (ObjectDisposedException) { }
        catch (InvalidOperationException) { }
        if (!l.closing) Arrive(l, new JsonObject { ["op"] = "closed" });
    }

    static void Arrive(Link from, JsonObject message)
    {
        incoming.Enqueue(new KeyValuePair<Link, JsonObject>(from, message));
    }

    static void OnSceneLoaded(string sceneName)
    {
        if (automaticallySyncScene && isMasterClient)
            Send(new JsonObject { ["op"] = "scene", ["name"] = sceneName });
    }

    /// <summary>
    /// Handles what has arrived, on the main thread; while a synced scene loads, the rest waits
    /// for it. What a connection that is no longer the current one sent is dropped.
    /// </summary>
    static void Receive()
    {
        KeyValuePair<Link, JsonObject> m;
        while (!loadingScene && incoming.TryDequeue(out m))
            if (m.Key == link) Handle(m.Value);
    }

    static void Handle(JsonObject m)
    {
        switch ((string)m["op"])
        {
            case "failed":
                link = null;
                state = ClientState.PeerCreated;
                Host.Broadcast("OnFailedToConnectToPhoton", "ExceptionOnConnect");
                break;
            case "closed":
                link = null;
                state = ClientState.PeerCreated;
                players.Clear();
                Host.Broadcast("OnDisconnectedFromPhoton");
                break;
            case "joinedLobby":
                state = ClientState.JoinedLobby;
                Host.Broadcast("OnJoinedLobby");
                break;
            case "lobby":
                online = (int)m["online"];
                rooms = m["rooms"].AsArray().Select(r => new RoomInfo
                {
                    Name = (string)r["name"], PlayerCount = (int)r["players"], MaxPlayers = (byte)(int)r["maxPlayers"],
                    CustomProperties = Properties(r["properties"].AsObject())
                }).ToArray();
                break;
            case "created":
                Host.Broadcast("OnCreatedRoom");
                break;
            case "createFailed":
                Host.Broadcast("OnPhotonCreateRoomFailed");
                break;
            case "joinFailed":
                Host.Broadcast("OnPhotonJoinRoomFailed");
                break;
            case "joined":
                state = ClientState.Joined;
                actor = (int)m["actor"];
                lastViewId = 0;
                Host.Broadcast("OnJoinedRoom");
                break;
            case "players":
                master = (int)m["master"];
                foreach (JsonNode p in m["list"].AsArray())
                    Player((int)p["actor"]).NickName = (string)p["name"];
                break;
            case "scene":
                if (automaticallySyncScene && (string)m["name"] != SceneManager.GetActiveScene().name)
                {
                    loadingScene = true;
                    Host.RequestLoad((string)m["name"], () => loadingScene = false);
                }
                break;
            case "instantiate":
                JsonArray r0 = m["rotation"].AsArray();
                Spawn((string)m["prefab"], (Vector3)Decode(m["position"]), new Quaternion((float)r0[0], (float)r0[1], (float)r0[2], (float)r0[3]),
                    (int)m["view"], (int)m["owner"], false);
                break;
            case "rpc":
                object[] args = m["args"].AsArray().Select(Decode).ToArray();
                foreach (GameObject go in Host.LiveObjects())
                    foreach (PhotonView view in go.GetComponents<PhotonView>())
                        if (view.viewID == (int)m["view"]) view.Call((string)m["method"], args);
                break;
        }
    }

    static ExitGames.Client.Photon.Hashtable Properties(JsonObject json)
    {
        ExitGames.Client.Photon.Hashtable table = new ExitGames.Client.Photon.Hashtable();
        // Room properties were sent as text by Encode, so every value here is a string, whereas
        // PUN keeps the type each property was set with.
        foreach (KeyValuePair<string, JsonNode> p in json) table[p.Key] = (string)p.Value;
        return table;
    }

    /// <summary>Drops the connection and everything known of the server, for a fresh start.</summary>
    internal static void Reset()
    {
        if (link != null)
        {
            link.closing = true;
            link.tcp.Close();
        }
        link = null;
        state = ClientState.PeerCreated;
        incoming = new ConcurrentQueue<KeyValuePair<Link, JsonObject>>();
        players.Clear();
        rooms = new RoomInfo[0];
        online = actor = master = lastViewId = 0;
        loadingScene = false;
        playerName = "";
        automaticallySyncScene = false;
    }
}
