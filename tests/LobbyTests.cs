/*
 * Drives the game through its scripted player from the showroom into the lobby, against a local
 * game server or a bare TCP listener, to check the lobby's network behaviour. The tests cover the
 * client's first message and its status while connecting, the failure screen and retry, the name
 * filter and length limit with saving across a restart, region switching, the showroom's
 * disconnect, and room errors next to a second player in a hidden room.
 */
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests : NetworkTest
{
    [Fact]
    public void TheLobbyConnectsToTheSavedRegionAndShowsWhereItConnects()
    {
        // A server that takes the connection and says nothing keeps the client connecting.
        TcpListener silent = new TcpListener(IPAddress.Loopback, 0);
        silent.Start();
        // Port 0 lets the system choose a free port; it is read back and put in the client's
        // settings before the lobby opens, so the client dials this listener.
        PhotonNetwork.PhotonServerSettings.Port = ((IPEndPoint)silent.LocalEndpoint).Port;
        PlayerPrefs.SetString("BestCloudServer_Pref", "eu");
        OpenShowroom();
        Run("click LoadLevel_MCM_Lobby");

        using (TcpClient connection = silent.AcceptTcpClient())
        {
            // The client's first line is JSON naming the saved region and the app version.
            JsonNode hello = JsonNode.Parse(new StreamReader(connection.GetStream()).ReadLine());
            Assert.Equal("eu", (string)hello["region"]);
            Assert.Equal(Application.version, (string)hello["version"]);
            Run("wait 0.1");
            // The reply never comes, so the first drawn control still shows the address and region
            // being dialled.
            Assert.Equal("Connecting to: 127.0.0.1:" + PhotonNetwork.PhotonServerSettings.Port + " (eu)", Host.Controls[0].Text);
        }
        silent.Stop();
    }

    [Fact]
    public void WithNoServerTheLobbyShowsTheFailureAndTryAgainConnects()
    {
        // The port is kept so a new server can come up on the same address for the retry.
        int port = server.Port;
        server.Stop();
        OpenShowroom();
        Run("click LoadLevel_MCM_Lobby");
        Until(() => Drawn("Connection failed. Check setup and use Setup Wizard to fix configuration."), "the failure");
        Assert.Contains(Host.Controls, c => c.Text == "AppId: car-game-loopback");

        GameServer again = new GameServer("127.0.0.1", port);
        again.Start();
        Run("click Try Again");
        Until(() => Drawn("Join or Create Room"), "the lobby");
        again.Stop();
    }

    [Fact]
    public void NamesAreTypedThroughTheFilterCutAndRestoredOnTheNextStart()
    {
        OpenLobby();
        Run("type Player name: Crap racer with a long name", "type Room name: shit happens", "wait 0.1");
        // The player name is cut to 20 characters ("Crap racer with a lo") and its blocked word
        // shown as stars; the room name, 12 characters, is only masked.
        Assert.Equal(new[] { "**** racer with a lo", "**** happens" }, Host.Controls.Where(c => c.Kind == "textfield").Select(c => c.Text));
        // The saved name keeps the unmasked word, so masking applies only to what is drawn.
        Assert.Equal("Crap racer with a lo", PlayerPrefs.GetString("playerName"));

        string prefs = Host.PrefsFile;
        // A reset engine on the same prefs file and a new player act as a restart of the game.
        Host.Reset();
        Host.PrefsFile = prefs;
        new Player(screen, false).Start();
        OpenLobby();
        Assert.Equal(new[] { "**** racer with a lo", "**** happens" }, Host.Controls.Where(c => c.Kind == "textfield").Select(c => c.Text));
    }

    [Fact]
    public void TheRegionButtonSwitchesBetweenUsAndEuAndSavesIt()
    {
        OpenLobby();
        Assert.EndsWith("(us)", PhotonNetwork.ServerAddress);
        Until(() => Drawn("1 users are online."), "the count of players");

        // Each DisconnectFromServer click flips the region between us and eu, reconnects and saves
        // the new region.
        Run("click DisconnectFromServer");
        Until(() => PhotonNetwork.connected && PhotonNetwork.ServerAddress.EndsWith("(eu)"), "eu");
        Assert.Equal("eu", PlayerPrefs.GetString("BestCloudServer_Pref"));
        Run("click DisconnectFromServer");
        Until(() => PhotonNetwork.connected && PhotonNetwork.ServerAddress.EndsWith("(us)"), "us");
        Assert.Equal("us", PlayerPrefs.GetString("BestCloudServer_Pref"));
        Assert.Equal("MultiPlayer", PlayerPrefs.GetString("single_Multi_Pref"));
    }

    [Fact]
    public void TheShowroomDisconnectsAConnectedClient()
    {
        OpenLobby();
        Host.LoadScene("CarShowroom");
        Until(() => PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated, "the disconnect");
        Assert.False(PhotonNetwork.connected);
    }

    /// <summary>A hidden room is not listed but its name is taken; a wrong name fails; the right one joins.</summary>
    [Fact]
    public void TakenAndUnknownNamesFailAndJoinRoomFollowsTheMasterIntoItsMap()
    {
        // The second player's prefs choose map 3, a private room and the name secret.
        using (OtherPlayer master = new OtherPlayer(server.Port, "{\"selectedMapPref\":\"3\",\"isPublicRoomPrefs\":\"0\",\"roomName\":\"secret\"}"))
        {
            master.Send("wait 2.1", "click LoadLevelCarShowroom", "wait 0.3", "click LoadLevel_MCM_Lobby", "wait 1", "click Create Room");
            master.WaitFor("Ground: renderer");
            OpenLobby();
            Until(() => Drawn("2 users are online."), "both players");
            Assert.True(Drawn("0 rooms available:"));

            Run("type Room name: secret", "click Create Room");
            Until(() => Drawn("Error: Can't create room (room name maybe already used)."), "the create error");
            // The create error clears by itself within 5.1 seconds, leaving the Create Room
            // button.
            Run("wait 5.1");
            Assert.False(Drawn("Error: Can't create room (room name maybe already used)."));
            Assert.True(Drawn("Create Room"));

            Run("type Room name: nowhere", "click Join Room");
            Until(() => Drawn("Error: Can't join room (full, unknown room name or in other region)."), "the join error");
            Assert.Equal(0, Addressables.GetDownloadSizeAsync("scenes").Result);

            Run("type Room name: secret", "click Join Room");
            // Joining by name lands in MCM_Scene3Game, the map the master chose (3).
            Until(() => SceneManager.GetActiveScene().name == "MCM_Scene3Game", "the master's map");
        }
    }
}
