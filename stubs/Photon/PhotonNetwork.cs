// Stand-in for Photon PUN classic's client (PhotonNetwork and the types it hands out), the members
// that the game calls. Until a server stand-in exists it answers as a client that has never
// connected.
using System.Collections.Generic;
using UnityEngine;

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

public enum ClientState { PeerCreated, ConnectingToMasterserver, JoinedLobby, Joined, Disconnected }
public enum CloudRegionCode { eu, us }
public enum PhotonTargets { All, Others, AllBuffered, OthersBuffered }

public class PunRPC : System.Attribute { }

public class PhotonPlayer
{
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
    public PhotonPlayer owner;

    /// <summary>A view that the network did not hand to another player is this client's.</summary>
    public bool isMine { get { return owner == null || owner.IsLocal; } }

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

    public void RPC(string methodName, PhotonTargets target, params object[] parameters) { }
}

public static class PhotonHandler
{
    public static CloudRegionCode BestRegionCodeInPreferences { get; internal set; }
}

public class ServerSettings
{
    public string AppID = "";
}

public class NetworkingPeer
{
    public string ServerAddress { get { return PhotonNetwork.ServerAddress; } }
}

public static class PhotonNetwork
{
    public static string playerName = "";
    public static bool automaticallySyncScene;
    public static readonly ServerSettings PhotonServerSettings = new ServerSettings();
    public static readonly NetworkingPeer networkingPeer = new NetworkingPeer();

    public static bool connected { get { return false; } }
    public static bool connecting { get { return false; } }
    public static ClientState connectionStateDetailed { get { return ClientState.PeerCreated; } }
    public static string ServerAddress { get { return ""; } }
    public static bool isMasterClient { get { return false; } }
    public static int countOfPlayers { get { return 0; } }

    public static void OverrideBestCloudServer(CloudRegionCode region) { PhotonHandler.BestRegionCodeInPreferences = region; }
    public static bool ConnectToRegion(CloudRegionCode region, string gameVersion) { return false; }
    public static bool ConnectUsingSettings(string gameVersion) { return false; }
    public static void Disconnect() { }
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, object typedLobby) { return false; }
    public static bool JoinRoom(string roomName) { return false; }
    public static RoomInfo[] GetRoomList() { return new RoomInfo[0]; }
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) { return null; }
    public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, byte group, object[] data) { return null; }
}
