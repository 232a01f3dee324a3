/*
 * Runs the multiplayer lobby screen: on Awake it connects to the cloud region stored in
 * preferences, and OnGUI draws name fields, create and join buttons and the room list. Creating a
 * room tags it with a map property taken from the stored map choice, and PUN's OnCreatedRoom
 * callback then downloads and loads that map's Addressables scene. Joining first downloads scene
 * dependencies and calls JoinRoom from the download's completion callback. Click counters keep
 * each request from being sent twice and are reset on lobby join, failure, disconnect and enable.
 * A region switch is a disconnect followed by a reconnect to the other region in
 * OnDisconnectedFromPhoton.
 */
using Ash;
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;
using UnityEngine.UI;

using Photon;
using Random = UnityEngine.Random;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class NetworkMenu : Photon.MonoBehaviour
{
    public Vector2 WidthAndHeight = new Vector2(820f, 590f);

    /// <summary>
    /// These labels change to progress text while a request is pending; Reset_nrOfBtnClicks
    /// restores them.
    /// </summary>
    private string createRoomButtonText = "Create Room";
    private string joinRoomButtonText = "Join Room";
    private string joinButtonText = "Join";

    private bool isPublicRoom = true;
    private string roomName = "myRoom";
    private Vector2 scrollPos = Vector2.zero;

    public GUISkin Skin;
    /// <summary>
    /// Each counter gates one kind of request: only a value of 0 lets it through, the first request
    /// raises it to 1, and only Reset_nrOfBtnClicks sets it back to 0.
    /// </summary>
    private int nrOfBtnClicks_CreateRoom;
    private int nrOfBtnClicks_JoinRoom;
    private int nrOfBtnClicks_JoinRoom2;
    /// <summary>
    /// Mirrors the visibility toggle in PlayerPrefs as 0 for private and 1 for public; any other
    /// stored value leaves isPublicRoom at its default of true.
    /// </summary>
    private int isPublicRoomPrefs;
    /// <summary>
    /// Set by OnFailedToConnectToPhoton so OnGUI shows the failure details and a Try Again button;
    /// that button clears it.
    /// </summary>
    private bool connectFailed = false;
    /// <summary>
    /// Set by DisconnectFromServer so that OnDisconnectedFromPhoton reconnects to the other region
    /// instead of staying offline, then cleared there.
    /// </summary>
    bool changeRegionButtonClicked = false;

    public Text loadingText1;

    /// <summary>
    /// Used to preload scenes.
    /// </summary>
    AsyncOperationHandle preloadOp;
    AsyncOperationHandle<SceneInstance> sceneLoadAsync;
    /// <summary>
    /// Loads the Scene by the name.
    /// </summary>
    public static readonly string SceneNameMenu = "MCM_Lobby";
    public static readonly string SceneNameGame1 = "MCM_Scene1Game";
    public static readonly string SceneNameGame2 = "MCM_Scene2Game";
    public static readonly string SceneNameGame3 = "MCM_Scene2Game";

    /// <summary>
    /// Download targets used when joining a listed room, chosen by that room's map property.
    /// </summary>
    public AssetReference MCMscene1Game;
    public AssetReference MCMscene2Game;
    public AssetReference MCMscene3Game;

    /// <summary>
    /// Addresses passed to LoadScene_MultiPlayer after this client has created a room.
    /// </summary>
    public string MCM_Scene1GameAddress = "MCM_Scene1Game";
    public string MCM_Scene2GameAddress = "MCM_Scene2Game";
    public string MCM_Scene3GameAddress = "MCM_Scene3Game";

    /// <summary>
    /// Label whose dependencies are downloaded before the Join Room button joins by the typed room
    /// name.
    /// </summary>
    public AssetLabelReference scenesLabel;

    /// <summary>
    /// Map choice, 1 to 3; read in Awake and read again on each Create Room click, and
    /// OnCreatedRoom uses whichever value was read last.
    /// </summary>
    private int selectedMapPref;

    private string errorDialog;
    /// <summary>
    /// Setting an empty string leaves the deadline untouched; OnGUI compares the deadline with
    /// Time.time and clears the message once it has passed.
    /// </summary>
    public string ErrorDialog
    {
        get { return errorDialog; }
        private set
        {
            errorDialog = value;
            if (!string.IsNullOrEmpty(value))
            {
                timeToClearDialog = Time.time + 5.0f;  // wait for 5 seconds to clear the error dialog.
            }
        }
    }

    private double timeToClearDialog;
    
    public void Awake()
    {
        SpriteAtlasManager.atlasRequested += RequestAtlas;
        Resources.Load<SpriteAtlas>("MCM_Sprite_Atlas");

        // Turns on PUN's scene syncing before any connection or room is made.
        PhotonNetwork.automaticallySyncScene = true;

        // Connects only from the freshly created peer state, so coming back to this scene with a
        // live connection does not reconnect. A stored region other than "us" or "eu" makes no
        // connect call here.
        if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
        {

            if (PlayerPrefs.GetString("BestCloudServer_Pref", "us") == "us")
            {
                PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.us);
                PhotonNetwork.ConnectToRegion(CloudRegionCode.us, Application.version);
                Debug.Log("Awake: CloudRegionCode.us");
            }
            else if (PlayerPrefs.GetString("BestCloudServer_Pref", "us") == "eu")
            {
                PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.eu);
                PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, Application.version);
                Debug.Log("Awake: CloudRegionCode.eu");
            }

        }

        // Random.Range with ints excludes the maximum, so defaults run from "Player 1" to "Player
        // 9998" and room prefixes from 1 to 998; saved names take priority.
        string playerDefaultName = "Player " + Random.Range(1, 9999);
        PhotonNetwork.playerName = PlayerPrefs.GetString("playerName", playerDefaultName);
        string roomDefaultName = Random.Range(1, 999) + " my Room";
        roomName = PlayerPrefs.GetString("roomName", roomDefaultName);

        selectedMapPref = PlayerPrefs.GetInt("selectedMapPref", 1);

        isPublicRoomPrefs = PlayerPrefs.GetInt("isPublicRoomPrefs", 1);
        if (isPublicRoomPrefs == 0)
        {
            isPublicRoom = false;
        }
        else if (isPublicRoomPrefs == 1)
        {
            isPublicRoom = true;
        }

        // Marks multiplayer mode in PlayerPrefs, which the name tag component reads in the game
        // scene.
        PlayerPrefs.SetString("single_Multi_Pref", "MultiPlayer");
    }

    private void OnEnable()
    {
        // Re-enabling the menu makes every button usable again.
        Reset_nrOfBtnClicks();

        //First check if the outfit is downloaded or not.
        GetAssetDownloadSize("19 Dodge This");
    }

    void OnDisable()
    {
        SpriteAtlasManager.atlasRequested -= RequestAtlas;
    }

    /// <summary>
    /// Loads the requested atlas from Resources by its tag and hands it to the callback;
    /// Resources.Load gives null if no asset has that name.
    /// </summary>
    void RequestAtlas(string tag, System.Action<SpriteAtlas> callback)
    {
        // Here you can check the tag and return particular atlas or some default atlas
        SpriteAtlas atlas = Resources.Load<SpriteAtlas>(tag);
        callback(atlas);
    }

    /// <summary>
    /// The flag is set whether or not a connection existed, so the next disconnect callback
    /// triggers the region switch.
    /// </summary>
    public void DisconnectFromServer()
    {
        if (PhotonNetwork.connected)
        {
            PhotonNetwork.Disconnect();
        }

        changeRegionButtonClicked = true;
    }

    /// <summary>
    /// Runs for each GUI event, several times a frame. While disconnected it shows only connection
    /// status and returns before drawing the lobby box.
    /// </summary>
    public void OnGUI()
    {
        GUI.skin = Skin;

        if (!PhotonNetwork.connected)
        {
            if (PhotonNetwork.connecting)
            {
                GUILayout.Label("Connecting to: " + PhotonNetwork.ServerAddress);
            }
            else
            {
                GUILayout.Label("Not connected. Check console output. Detailed connection state: " + PhotonNetwork.connectionStateDetailed + " Server: " + PhotonNetwork.ServerAddress);
            }
            
            if (connectFailed)
            {
                GUILayout.Label("Connection failed. Check setup and use Setup Wizard to fix configuration.");

                GUILayout.Label(string.Format("Server: {0}", PhotonNetwork.ServerAddress));
                GUILayout.Label("AppId: " + PhotonNetwork.PhotonServerSettings.AppID);

                if (GUILayout.Button("Try Again", GUILayout.Width(100)))
                {
                    this.connectFailed = false;
                    // Retries with the project's Photon settings, not the region-specific connect
                    // used in Awake.
                    PhotonNetwork.ConnectUsingSettings(Application.version);
                }
            }

            return;

        }

        // Centers the lobby box: on a 1920x1080 screen the default 820x590 size puts its top-left
        // corner at (550, 245).
        Rect lobbyArea = new Rect((Screen.width - this.WidthAndHeight.x) / 2, (Screen.height - this.WidthAndHeight.y) / 2, this.WidthAndHeight.x, this.WidthAndHeight.y);
        GUI.Box(lobbyArea, "Join or Create Room");

        GUILayout.BeginArea(lobbyArea);

        GUILayout.Space(40);

        // Player name
        GUILayout.BeginHorizontal();
        GUILayout.Label("Player name:", GUILayout.Width(150));
        // The name is filtered and capped at 20 characters on every draw. GUI.changed stays true
        // for the rest of this GUI pass once a control changes, so an edit here also makes the
        // later checks save the room name and visibility.
        PhotonNetwork.playerName = GUILayout.TextField(ChatFilter.Filter(PhotonNetwork.playerName), 20);
        GUILayout.Space(158);

        if (GUI.changed)
        {
            PlayerPrefs.SetString("playerName", PhotonNetwork.playerName);
        }

        GUILayout.EndHorizontal();

        GUILayout.Space(5);

        // Room name and Scene selection with Create Room button
        GUILayout.BeginHorizontal();
        GUILayout.Label("Room name:", GUILayout.Width(150));
        roomName = GUILayout.TextField(ChatFilter.Filter(roomName), 20);

        if (GUI.changed)
        {
            PlayerPrefs.SetString("roomName", roomName);
        }

        if (GUILayout.Button(createRoomButtonText, GUILayout.Width(150)))
        {

            // Reread at click time so that a map chosen elsewhere since Awake is used; a value
            // other than 1, 2 or 3 creates nothing.
            selectedMapPref = PlayerPrefs.GetInt("selectedMapPref", 1);

            if (selectedMapPref == 1)
            {
                if (nrOfBtnClicks_CreateRoom == 0)
                {
                    nrOfBtnClicks_CreateRoom++;
                    createRoomButtonText = "Creating Room...";

                    string[] roomPropsInLobby = { "map", "map1" };

                    Hashtable customRoomProperties = new Hashtable { { "map", "map 1" } };

                    // Rooms hold up to 10 players, use the toggle for visibility, and list "map"
                    // among the lobby-visible keys so the room list below can read it from
                    // RoomInfo.
                    PhotonNetwork.CreateRoom(roomName, new RoomOptions() { MaxPlayers = 10, IsVisible = isPublicRoom, CustomRoomProperties = customRoomProperties, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
                }
            }
            else if (selectedMapPref == 2)
            {
                if (nrOfBtnClicks_CreateRoom == 0)
                {
                    nrOfBtnClicks_CreateRoom++;
                    createRoomButtonText = "Creating Room...";

                    string[] roomPropsInLobby = { "map", "map2" };

                    Hashtable customRoomProperties = new Hashtable { { "map", "map 2" } };

                    PhotonNetwork.CreateRoom(roomName, new RoomOptions() { MaxPlayers = 10, IsVisible = isPublicRoom, CustomRoomProperties = customRoomProperties, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
                }
            }
            else if (selectedMapPref == 3 && nrOfBtnClicks_CreateRoom == 0)
            {
                nrOfBtnClicks_CreateRoom++;
                createRoomButtonText = "Creating Room...";

                string[] roomPropsInLobby = { "map", "map3" };

                Hashtable customRoomProperties = new Hashtable { { "map", "map 3" } };

                PhotonNetwork.CreateRoom(roomName, new RoomOptions() { MaxPlayers = 10, IsVisible = isPublicRoom, CustomRoomProperties = customRoomProperties, CustomRoomPropertiesForLobby = roomPropsInLobby }, null);
            }
        }

        GUILayout.EndHorizontal();

        GUILayout.Space(5);

        GUILayout.BeginHorizontal();

        //Room Visibility
        isPublicRoom = GUILayout.Toggle(isPublicRoom, "create public room");

        if (GUI.changed)
        {
            if (!isPublicRoom)
            {
                PlayerPrefs.SetInt("isPublicRoomPrefs", 0);
            }
            else if (isPublicRoom)
            {
                PlayerPrefs.SetInt("isPublicRoomPrefs", 1);
            }
        }

        GUILayout.FlexibleSpace();

        // Each click starts a fresh download and replaces preloadOp. The join happens in the
        // completion callback, and only the first completion that finds the counter at 0 sends it.
        // Auto-release is off, so the callback releases the handle itself.
        if (GUILayout.Button(joinRoomButtonText, GUILayout.Width(150)))
        {
            preloadOp = Addressables.DownloadDependenciesAsync(scenesLabel, false);

            joinRoomButtonText = "Loading...";

            preloadOp.Completed += res =>
            {
                if (nrOfBtnClicks_JoinRoom == 0)
                {
                    nrOfBtnClicks_JoinRoom++;
                    joinRoomButtonText = "Joining Room...";

                    PhotonNetwork.JoinRoom(roomName);
                }
                Addressables.Release(res);
            };

        }

        GUILayout.EndHorizontal();
        GUILayout.Space(5);

        // The message is drawn until a pass finds its 5-second deadline passed, then cleared
        // through the setter.
        if (!string.IsNullOrEmpty(ErrorDialog))
        {
            GUILayout.Label(ErrorDialog);

            if (timeToClearDialog < Time.time)
            {
                timeToClearDialog = 0;
                ErrorDialog = "";
            }
        }
        
        GUILayout.Space(5);

        // Refresh
        GUILayout.BeginHorizontal();
        GUILayout.Label(PhotonNetwork.countOfPlayers + " users are online.");
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();

        // Room listing: simply call GetRoomList: no need to fetch/poll whatever!
        GUILayout.Space(10);
        GUILayout.Label(PhotonNetwork.GetRoomList().Length + " rooms available:");
        scrollPos = GUILayout.BeginScrollView(scrollPos);

        RoomInfo[] availableRooms = PhotonNetwork.GetRoomList();
        foreach (RoomInfo roomInfo in availableRooms)
        {
            GUILayout.BeginHorizontal();

            // The map value is readable here because room creation exposed the "map" key to the
            // lobby.
            GUILayout.Label(roomInfo.Name + "  ( " + roomInfo.CustomProperties["map"] + " )     " + roomInfo.PlayerCount + "/" + roomInfo.MaxPlayers);

            if (GUILayout.Button(joinButtonText, GUILayout.Width(150)))
            {
                // Rooms whose map is not "map 1", "map 2" or "map 3" do nothing. Every listed room
                // shares one counter, so only one join is sent until a reset, and the closure
                // captures this room's name for the join.
                var selectedMap = roomInfo.CustomProperties["map"].ToString();

                if (selectedMap == "map 1")
                {
                    preloadOp = Addressables.DownloadDependenciesAsync(MCMscene1Game, false);

                    preloadOp.Completed += res =>
                    {
                        if (nrOfBtnClicks_JoinRoom2 == 0)
                        {
                            nrOfBtnClicks_JoinRoom2++;

                            PhotonNetwork.JoinRoom(roomInfo.Name);
                        }
                        Addressables.Release(res);
                    };
                }
                else if (selectedMap == "map 2")
                {
                    preloadOp = Addressables.DownloadDependenciesAsync(MCMscene2Game, false);

                    preloadOp.Completed += res =>
                    {
                        if (nrOfBtnClicks_JoinRoom2 == 0)
                        {
                            nrOfBtnClicks_JoinRoom2++;

                            PhotonNetwork.JoinRoom(roomInfo.Name);
                        }
                        Addressables.Release(res);
                    };
                }
                else if (selectedMap == "map 3")
                {
                    preloadOp = Addressables.DownloadDependenciesAsync(MCMscene3Game, false);

                    preloadOp.Completed += res =>
                    {
                        if (nrOfBtnClicks_JoinRoom2 == 0)
                        {
                            nrOfBtnClicks_JoinRoom2++;

                            PhotonNetwork.JoinRoom(roomInfo.Name);
                        }
                        Addressables.Release(res);
                    };
                }
            }

            GUILayout.EndHorizontal();
        }

        GUILayout.EndScrollView();

        GUILayout.EndArea();
    }

    /// <summary>
    /// Shows progress for the most recent preloadOp only once it passes 10%, cut to a whole
    /// percent: 0.456 becomes "Loading: 45%".
    /// </summary>
    private void Update()
    {
        if (!preloadOp.IsDone)
        {
            if (preloadOp.PercentComplete > 0.1f)
            {
                loadingText1.text = string.Format("Loading: {0}%", (int)(preloadOp.PercentComplete*100));
            }
        }
    }

    private void GetAssetDownloadSize(string bundleName)
    {
        long Downloadsize = 0;
        var size = Addressables.GetDownloadSizeAsync(bundleName);
        size.Completed += getValue => { Downloadsize = getValue.Result; Addressables.Release(getValue); };
    }

    /// <summary>
    /// Downloads the scene's dependencies, and the completion callback loads the scene in Single
    /// mode, activated on load, at priority 100. Until the download is done, the text updates once
    /// a frame; the handle is released after the loop.
    /// </summary>
    IEnumerator LoadScene_MultiPlayer(string sceneName)
    {
        //!!!IMPORTANT Load only ONCE to avoid multiple load possible exception!!!

        //First check if the scene is downloaded or not.
        GetAssetDownloadSize(sceneName);

        //then start download
        var downloadHandle = Addressables.DownloadDependenciesAsync(sceneName);
        downloadHandle.Completed += (AsyncOperationHandle handle) =>
        {
            Addressables.LoadSceneAsync(sceneName, LoadSceneMode.Single, true, 100);
        };
        //Then wait for the download to finish
        while (!downloadHandle.IsDone)
        {
            //Show our progress to the user. Don't stop here or the player will not see it.
            loadingText1.text = string.Format("Loading: {0}%", (int)(downloadHandle.PercentComplete * 100));
            yield return null;
        }
        Addressables.Release(downloadHandle);
    }

    /// <summary>
    /// PUN calls this after CreateRoom succeeds; the room creator loads the map scene for the last
    /// map choice read by this script.
    /// </summary>
    public void OnCreatedRoom()
    {
        if (selectedMapPref == 1)
        {
            StartCoroutine(LoadScene_MultiPlayer(MCM_Scene1GameAddress));
        }
        else if (selectedMapPref == 2)
        {
            StartCoroutine(LoadScene_MultiPlayer(MCM_Scene2GameAddress));
        }
        else if (selectedMapPref == 3)
        {
            StartCoroutine(LoadScene_MultiPlayer(MCM_Scene3GameAddress));
        }
    }

    public void OnJoinedRoom()
    {
    }

    /// <summary>
    /// Entering the lobby clears any pending request state.
    /// </summary>
    public void OnJoinedLobby()
    {
        Reset_nrOfBtnClicks();
    }

    /// <summary>
    /// Failure shows a timed error and resets the counters so Create Room works again.
    /// </summary>
    public void OnPhotonCreateRoomFailed()
    {
        ErrorDialog = "Error: Can't create room (room name maybe already used).";
        Debug.Log("OnPhotonCreateRoomFailed got called. This can happen if the room exists (even if not visible). Try another room name.");

        Reset_nrOfBtnClicks();
    }

    /// <summary>
    /// Same reset as a failed create, so the join buttons accept another click.
    /// </summary>
    public void OnPhotonJoinRoomFailed()
    {
        ErrorDialog = "Error: Can't join room (full, unknown room name or in other region).";
        Debug.Log("OnPhotonJoinRoomFailed got called. This can happen if the room is not existing or full or closed.");

        Reset_nrOfBtnClicks();
    }

    /// <summary>
    /// After a requested disconnect, a preferred region of eu switches to us and anything else
    /// switches to eu. The choice is saved so the next Awake connects there too, and the flag is
    /// cleared so later disconnects do not switch. The counters are reset either way.
    /// </summary>
    public void OnDisconnectedFromPhoton()
    {
        if (changeRegionButtonClicked == true)
        {
            if (PhotonHandler.BestRegionCodeInPreferences == CloudRegionCode.eu)
            {
                PhotonNetwork.automaticallySyncScene = true;
                PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.us);
                PhotonNetwork.ConnectToRegion(CloudRegionCode.us, Application.version);
                changeRegionButtonClicked = false;

                PlayerPrefs.SetString("BestCloudServer_Pref", "us");
            }
            else
            {
                PhotonNetwork.automaticallySyncScene = true;
                PhotonNetwork.OverrideBestCloudServer(CloudRegionCode.eu);
                PhotonNetwork.ConnectToRegion(CloudRegionCode.eu, Application.version);
                changeRegionButtonClicked = false;

                PlayerPrefs.SetString("BestCloudServer_Pref", "eu");
            }
        }

        Reset_nrOfBtnClicks();
    }

    public void OnFailedToConnectToPhoton(object parameters)
    {
        // Makes OnGUI show the failure details and the Try Again button.
        this.connectFailed = true;
        Debug.Log("OnFailedToConnectToPhoton. StatusCode: " + parameters + " ServerAddress: " + PhotonNetwork.networkingPeer.ServerAddress);

        Reset_nrOfBtnClicks();
    }

    /// <summary>
    /// Single place that reopens all three request gates and puts the button labels back.
    /// </summary>
    private void Reset_nrOfBtnClicks()
    {
        nrOfBtnClicks_CreateRoom = 0;
        nrOfBtnClicks_JoinRoom = 0;
        nrOfBtnClicks_JoinRoom2 = 0;

        createRoomButtonText = "Create Room";
        joinRoomButtonText = "Join Room";
        joinButtonText = "Join";
    }
}
