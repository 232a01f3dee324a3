// The game's six scenes and its content, made in code as the scenes and prefabs of the Unity
// project hold them: each object with the fields, names and paths that the scripts look up.
// Art is a blank placeholder: plain meshes and colours.
using System;
using System.Reflection;
using PhotonChatUI;
using PrimitivesPro.Primitives;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.U2D;
using UnityEngine.UI;

/// <summary>
/// Builds every scene and prefab of the game from code. CarNames, ColourScripts and the name list
/// in MCM_GameManager must keep the same order, because the saved selectedCarPref indexes all
/// three. For example, index 2 is "Car 3" with CarColorCamaro.
/// </summary>
public static class GameScenes
{
    /// <summary>The player cars in the showroom's order, with the name that the showroom shows.</summary>
    public static readonly string[] CarNames = {
        "Car 57", "Car 1", "Car 3", "Car 4", "Car 5", "Car 6", "Car 8", "Car 10", "Car 11", "Car 13",
        "Car 17", "Car 21", "Car 22", "Car 23", "Car 26", "Car 27", "Car 29", "Car 35", "Car 38", "Car 40",
        "Car 42", "Car 43", "Car 45", "Car 48", "Car 50", "Car 53", "Car 60", "Car 86", "Car 18", "Car 30",
        "Car 49", "Car 52", "Car 59", "Police Car"
    };

    /// <summary>Each car's colour script, in the showroom's order; car 27 has none.</summary>
    public static readonly Type[] ColourScripts = {
        typeof(CarColorAventador), typeof(CarColorRaceCar2), typeof(CarColorCamaro), typeof(CarColor_Car_4),
        typeof(CarColorCar5), typeof(CarColor_Car_6), typeof(CarColor_Car_8), typeof(CarColorCar10),
        typeof(CarColorCar11), typeof(CarColor_Car_13), typeof(CarColorFordGT), typeof(CarColorRaceCar3),
        typeof(CarColorPagani), typeof(CarColorHuracan), typeof(CarColorCar26), typeof(CarColorLaFerrari),
        typeof(CarColorVeyron), typeof(CarColorCar35), typeof(CarColorCar38), typeof(CarColorCar40),
        typeof(CarColorEnzo), typeof(CarColorVeneno), typeof(CarColorViper), typeof(CarColorCar48),
        typeof(CarColorRaceCar1), typeof(CarColor_Car_53), typeof(CarColorClassicCar2), null,
        typeof(CarColor_Car18), typeof(CarColor_Car30), typeof(CarColor_Car49), typeof(CarColor_Car52),
        typeof(CarColor_Car59), typeof(CarColor_CarPolice)
    };

    /// <summary>
    /// Each name becomes a prefab of its own in Register, under that same name.
    /// </summary>
    static readonly string[] ParkedCars = {
        "Parked Car 1", "Parked Car 3", "Parked Car 4", "Parked Car 5", "Parked Car 6", "Parked Car 8",
        "Parked Car 10", "Parked Car 11", "Parked Car 13", "Parked Car 17", "Parked Car 18", "Parked Car 21",
        "Parked Car 22", "Parked Car 23", "Parked Car 26", "Parked Car 27", "Parked Car 29", "Parked Car 30",
        "Parked Car 35", "Parked Car 38", "Parked Car 40", "Parked Car 42", "Parked Car 43", "Parked Car 45",
        "Parked Car 48", "Parked Car 49", "Parked Car 50", "Parked Car 52", "Parked Car 53", "Parked Car 57",
        "Parked Car 59", "Parked Car 60"
    };

    /// <summary>
    /// Each player car gets one empty child object per name, in this order, under its Engine Sounds
    /// transform.
    /// </summary>
    public static readonly string[] EngineSounds = {
        "00 i6_german_1", "01 V8_american_classic", "02 v12_italian", "03 v12_british", "04 i4_german",
        "05 i6_german_2", "06 rotary_x8"
    };

    /// <summary>
    /// The showroom bodies and the player car prefabs share this colour.
    /// </summary>
    public static readonly Color BodyColour = new Color(0.8f, 0.1f, 0.1f);
    /// <summary>
    /// Register stores the atlas as a resource under this name. Only the first three scenes are
    /// registered with it; the race scenes are not.
    /// </summary>
    public const string Atlas = "MCM_Sprite_Atlas";

    /// <summary>Registers the scenes in build order, the content and the resources.</summary>
    public static void Register()
    {
        Host.RegisterScene("Splash", Splash, Atlas);
        Host.RegisterScene("CarShowroom", Showroom, Atlas);
        Host.RegisterScene("MCM_Lobby", Lobby, Atlas);
        // The three race scenes differ only in their spawn point, which each lambda fixes.
        Host.RegisterScene("MCM_Scene1Game", () => Race(new Vector3(470f, 0.5f, 10f)));
        Host.RegisterScene("MCM_Scene2Game", () => Race(new Vector3(110f, 0.5f, -110f)));
        Host.RegisterScene("MCM_Scene3Game", () => Race(new Vector3(560f, 0.5f, 70f)));

        Host.AddResource(Atlas, new SpriteAtlas { name = Atlas });
        // Each map becomes a scene key of 40000000 under the label "scenes", which is the label
        // the lobby uses. While none of the three is downloaded, GetDownloadSizeAsync on the label
        // sums to 120000000.
        for (int map = 1; map <= 3; map++)
            Catalogue.AddScene("MCM_Scene" + map + "Game", 40000000, "MCM_Scene" + map + "Game", "scenes");
        // These keys carry only a download size: they have no label, scene or prefab.
        Catalogue.AddKey("01 Blockbuster 1", 3000000);
        Catalogue.AddKey("19 Dodge This", 3000000);
        // Each player car prefab is named after its CarNames entry. MCM_GameManager passes that
        // same name to Addressables and Photon.
        for (int i = 0; i < CarNames.Length; i++)
            AddPrefab(Host.Asset(() => PlayerCar(i)));
        foreach (string name in ParkedCars)
            AddPrefab(Host.Asset(() => ParkedCar(name)));
    }

    /// <summary>Prefabs are found by name through Addressables and through Resources.</summary>
    static void AddPrefab(GameObject prefab)
    {
        // Catalogue.AddPrefab adds the key with size 0, so it counts as downloaded at once. A
        // second prefab with the same name replaces the first entry.
        Catalogue.AddPrefab(prefab.name, prefab);
        Host.AddResource(prefab.name, prefab);
    }

    /// <summary>
    /// The parent is set before localPosition, so x, y and z are relative to the parent. With a
    /// null parent they are a world position.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>An NGUI button with its label, that calls method on target when clicked.</summary>
    static GameObject Button(string name, Transform parent, MonoBehaviour target, string method)
    {
        // The method is stored as a name only, and nothing here checks that target has it. The
        // label shows the object's name.
        GameObject go = Make(name, parent);
        NguiButton button = go.AddComponent<NguiButton>();
        button.target = target;
        button.method = method;
        go.AddComponent<UILabel>().text = name;
        return go;
    }

    /// <summary>
    /// generate fills the MeshFilter's mesh in place, and the colour goes on the renderer's
    /// material.
    /// </summary>
    static GameObject Shape(string name, Transform parent, Action<Mesh> generate, Color colour)
    {
        GameObject go = Make(name, parent);
        generate(go.AddComponent<MeshFilter>().mesh);
        go.AddComponent<Renderer>().material.color = colour;
        return go;
    }

    /// <summary>
    /// This writes a public instance field by name. If no such field exists, GetField returns null
    /// and the SetValue call throws a NullReferenceException.
    /// </summary>
    static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public).SetValue(target, value);
    }

    static Component AddComponent(GameObject go, Type type)
    {
        // The generic AddComponent<T> is invoked through reflection because the component type is
        // only known at run time, from ColourScripts.
        return (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
    }

    static Camera MainCamera(float x, float y, float z)
    {
        GameObject go = Make("Main Camera", null, x, y, z);
        // The tag lets lookups by MainCamera, such as Camera.main, find this camera.
        go.tag = "MainCamera";
        return go.AddComponent<Camera>();
    }

    static void Splash()
    {
        MainCamera(0, 0, -10);
        Splash splash = Make("Splash").AddComponent<Splash>();
        // The Play button sits under a parent that starts inactive. The Splash script is given
        // that parent, not the button.
        GameObject play = Make("Play Button");
        Button("Play", play.transform, splash, "LoadLevelCarShowroom");
        play.SetActive(false);
        splash.splashPlayButton = play;
        // The Studio button is made at the scene root with no parent.
        Button("Studio", null, splash, "GoToSeldeliaGames_Blank");
    }

    static void Showroom()
    {
        MainCamera(0, 1.5f, -6);
        Make("Showroom Manager").AddComponent<ShowroomManager>();
        NGUI_Methods_Showroom menu = Make("Showroom Menu").AddComponent<NGUI_Methods_Showroom>();
        Transform ui = Make("UI Root").transform;

        // The colour container starts fully transparent. Every colour script made below receives
        // this same container and the same three scrollbars.
        GameObject colours = Make("Colors", ui);
        colours.AddComponent<UIWidget>().alpha = 0;
        menu.containerColors = colours;
        menu.redUIScrollbar = Make("Red", colours.transform).AddComponent<UIScrollBar>();
        menu.greenUIScrollbar = Make("Green", colours.transform).AddComponent<UIScrollBar>();
        menu.blueUIScrollbar = Make("Blue", colours.transform).AddComponent<UIScrollBar>();
        Button("Random Color", colours.transform, menu, "RandomColor");
        menu.carSelectScrollBar = Make("Car Select Scrollbar", ui).AddComponent<UIScrollBar>();

        Transform carGrid = Make("Car Grid", Make("Car Scroll View", ui).transform).transform;
        menu.scrollViewItems = new UICenterOnClick[CarNames.Length];
        menu.cars = new GameObject[CarNames.Length];
        Transform showroomCars = Make("Cars").transform;
        // Index i ties together the grid button, its "Select_Car" + i method,
        // menu.scrollViewItems[i] and menu.cars[i]. Items are 120 apart, so item 3 sits at x =
        // 360.
        for (int i = 0; i < CarNames.Length; i++)
        {
            menu.scrollViewItems[i] = Button(CarNames[i], carGrid, menu, "Select_Car" + i).AddComponent<UICenterOnClick>();
            menu.scrollViewItems[i].transform.localPosition = new Vector3(i * 120, 0, 0);

            GameObject car = Make(CarNames[i], showroomCars);
            GameObject body = Make("Body", car.transform);
            body.AddComponent<Renderer>().material.color = BodyColour;
            // Only index 27, "Car 86", has no colour script; its car keeps just the body.
            if (ColourScripts[i] != null)
            {
                // These fields are set by name, so each colour script type needs all five as
                // public fields, or Set throws.
                Component script = AddComponent(car, ColourScripts[i]);
                Set(script, "containerColors", colours);
                Set(script, "redUIScrollbarGo", menu.redUIScrollbar.gameObject);
                Set(script, "greenUIScrollbarGo", menu.greenUIScrollbar.gameObject);
                Set(script, "blueUIScrollbarGo", menu.blueUIScrollbar.gameObject);
                Set(script, "carBody", body);
                ((Behaviour)script).enabled = false;
                // The menu's field for this colour script is the one of its type.
                foreach (FieldInfo f in typeof(NGUI_Methods_Showroom).GetFields())
                    if (f.FieldType == ColourScripts[i]) f.SetValue(menu, script);
            }
            // Every showroom car starts inactive.
            car.SetActive(false);
            menu.cars[i] = car;
        }

        Transform lutGrid = Make("LUT Grid", Make("LUT Scroll View", ui).transform).transform;
        // Item i is labelled with two digits. For i = 7 the label is "LUT 07", the method is
        // "Select_LUT_07", and the item sits at x = 560.
        menu.scrollViewItemsLUT = new UICenterOnClick[36];
        for (int i = 0; i < 36; i++)
        {
            menu.scrollViewItemsLUT[i] = Button("LUT " + i.ToString("00"), lutGrid, menu, "Select_LUT_" + i.ToString("00")).AddComponent<UICenterOnClick>();
            menu.scrollViewItemsLUT[i].transform.localPosition = new Vector3(i * 80, 0, 0);
        }
        Button("LUT Button", ui, menu, "TriggerOnClickVoidLUT");

        menu.carNameLabel = Make("Car Name", ui).AddComponent<UILabel>();
        menu.mapNameLabel = Make("Map Name", ui).AddComponent<UILabel>();
        menu.firstSelectMenu = Make("First Select Menu", ui);
        menu.sceneSelect = Make("Scene Select", ui);
        // This makes the buttons for Select_Map1 to Select_Map3.
        for (int map = 1; map <= 3; map++)
            Button("Map " + map, menu.sceneSelect.transform, menu, "Select_Map" + map);
        // The game options start fully transparent, like the colour container.
        menu.gameOptions = Make("Game Options", ui);
        menu.gameOptionsWidget = menu.gameOptions.AddComponent<UIWidget>();
        menu.gameOptionsWidget.alpha = 0;
        Button("Single Player", menu.gameOptions.transform, menu, "LoadLevel_SinglePlayer");
        Button("Multi Player", menu.gameOptions.transform, menu, "LoadLevel_MCM_Lobby");
        menu.MGLogoButton = Button("Logo Button", ui, menu, "GoToSeldeliaGames_Blank");
        menu.MGLogoButton.transform.localPosition = new Vector3(-57, 30, 0);
        Button("Download Button", ui, menu, "GoToDownloadGame_Blank");
        // The paint container sits at local position (77, 2, 0) under the UI root.
        menu.containerPaintTween = Make("Paint Container", ui, 77, 2, 0);
        menu.loadingText1 = Make("Loading Text", ui).AddComponent<Text>();
        // These addresses match the scene keys that Register adds, so Catalogue resolves each one
        // to its race scene.
        menu.MCM_Scene1GameAddress = "MCM_Scene1Game";
        menu.MCM_Scene2GameAddress = "MCM_Scene2Game";
        menu.MCM_Scene3GameAddress = "MCM_Scene3Game";
    }

    static void Lobby()
    {
        MainCamera(0, 0, -10);
        NetworkMenu menu = Make("Network Menu").AddComponent<NetworkMenu>();
        menu.loadingText1 = Make("Loading Text").AddComponent<Text>();
        // The runtime keys and the label "scenes" match what Register puts into the Catalogue.
        menu.MCMscene1Game = new AssetReference("MCM_Scene1Game");
        menu.MCMscene2Game = new AssetReference("MCM_Scene2Game");
        menu.MCMscene3Game = new AssetReference("MCM_Scene3Game");
        menu.scenesLabel = new AssetLabelReference { labelString = "scenes" };
        Button("Region Button", null, menu, "DisconnectFromServer");
    }

    static void Race(Vector3 spawn)
    {
        MCM_GameManager manager = Make("Game Manager").AddComponent<MCM_GameManager>();
        // The map camera sits 150 units above the spawn point's x and z.
        manager.mapCamera = Make("Map Camera", null, spawn.x, 150, spawn.z).AddComponent<Camera>();
        // MCM_GameManager.Start finds this object with FindObjectOfType and places the player's
        // car at its position and rotation.
        Make("Spawn Point", null, spawn.x, spawn.y, spawn.z).AddComponent<SpawnPointDev>();
        Make("Parked Cars").AddComponent<Parked_Cars_Spawn>();

        // The chat objects are laid out on these paths: Chat/Chatbox/Message, Chat/Main
        // Window/Login Window/Input/Login and Chat/Main Window/New Channel Popup/Channel Name.
        Transform chat = Make("Chat").transform;
        chat.gameObject.AddComponent<ChatUI>();
        Make("Message", Make("Chatbox", chat).transform).AddComponent<InputField>();
        Transform window = Make("Main Window", chat).transform;
        Make("Login", Make("Input", Make("Login Window", window).transform).transform).AddComponent<InputField>();
        Make("Channel Name", Make("New Channel Popup", window).transform).AddComponent<InputField>();

        // The main camera sits 3 above and 8 behind the spawn point. For map 1, spawn (470, 0.5,
        // 10) puts it at (470, 3.5, 2).
        Camera main = MainCamera(spawn.x, spawn.y + 3, spawn.z - 8);
        // The crane, sky and wind rotor are placed relative to the spawn point, except the sky,
        // which stays at the origin.
        Make("Crane", null, spawn.x + 40, 0, spawn.z + 40).AddComponent<CraneRotate>().speed = 10;
        Make("Sky").AddComponent<SkyRotate>().speed = 1;
        Make("Wind Rotor", null, spawn.x - 40, 20, spawn.z + 60).AddComponent<WindRotate>();
        ControlProbe probe = Make("Control Probe").AddComponent<ControlProbe>();
        probe.plane = Make("Mirror Plane", null, spawn.x, 0, spawn.z + 30).transform;
        probe.character = main.transform;

        GameObject lod = Make("SimpleLOD", null, spawn.x, 1, spawn.z + 20);
        LODSwitcher switcher = lod.AddComponent<LODSwitcher>();
        // The LOD switch distances rise: 15, 40 and 80.
        switcher.lodDistances = new float[] { 15, 40, 80 };
        lod.AddComponent<SimpleLODShowInfo>().lodSwitcher = switcher;
        lod.AddComponent<SimpleLODTredMill>();

        Color grey = new Color(0.5f, 0.5f, 0.5f);
        // The ground is centred under the spawn point at height 0.
        Shape("Ground", null, m => PlanePrimitive.GenerateGeometry(m, 100, 100, 10, 10), grey).transform.position = new Vector3(spawn.x, 0, spawn.z);
        // The ramp stands 30 along x and 10 along z from the spawn point.
        Shape("Ramp", null, m => HelixPrimitive.GenerateGeometry(m, 6, 10, 1, 24, 2, 270, 40, false, NormalsType.Face, PivotPosition.Bottom), grey)
            .transform.position = new Vector3(spawn.x + 30, 0, spawn.z + 10);
        // The three cones are 2 apart along x, starting at the spawn point's x, with all of them
        // 12 ahead in z.
        for (int i = 0; i < 3; i++)
            Shape("Cone " + (i + 1), null, m => HollowConePrimitive.GenerateGeometry(m, 0.3f, 0.05f, 0.05f, 0.7f, 12, 1, NormalsType.Smooth, PivotPosition.Bottom), new Color(1f, 0.5f, 0f))
                .transform.position = new Vector3(spawn.x + 2 * i, 0, spawn.z + 12);
    }

    /// <summary>A player car, as its prefab holds it.</summary>
    static GameObject PlayerCar(int index)
    {
        GameObject car = Make(CarNames[index]);
        car.AddComponent<PhotonView>();
        car.AddComponent<Rigidbody>();
        car.AddComponent<Set_Rigidbody_CenterOfMass>();

        GameObject body = Shape("Body", car.transform, m => PlanePrimitive.GenerateGeometry(m, 2, 4, 4, 8), BodyColour);
        // The body is raised 0.5 above the car's root.
        body.transform.localPosition = new Vector3(0, 0.5f, 0);
        if (ColourScripts[index] != null)
        {
            // The game-side script is the colour script's name plus "Game", or failing that plus
            // "_Game", looked up in the same assembly. CarColorCamaro gives CarColorCamaroGame or
            // CarColorCamaro_Game.
            Type game = ColourScripts[index].Assembly.GetType(ColourScripts[index].Name + "Game") ?? ColourScripts[index].Assembly.GetType(ColourScripts[index].Name + "_Game");
            Component script = AddComponent(car, game);
            // Every public GameObject field of the game script receives the body.
            foreach (FieldInfo f in game.GetFields())
                if (f.FieldType == typeof(GameObject)) f.SetValue(script, body);
        }

        Mesh_Damage_RCC damage = car.AddComponent<Mesh_Damage_RCC>();
        // The damage script gets an empty array of deformable mesh filters, and the four wheels go
        // under its Wheels object.
        damage.deformableMeshFilters = new MeshFilter[0];
        damage.wheelModelsObj = Make("Wheels", car.transform).transform;
        foreach (string wheel in new[] { "Wheel FL", "Wheel FR", "Wheel RL", "Wheel RR" })
            Shape(wheel, damage.wheelModelsObj, m => HollowConePrimitive.GenerateGeometry(m, 0.35f, 0.35f, 0.1f, 0.25f, 12, 1, NormalsType.Smooth, PivotPosition.Center), Color.black);

        CarEngineSoundsConfig sounds = car.AddComponent<CarEngineSoundsConfig>();
        sounds.engineSoundsTransform = Make("Engine Sounds", car.transform).transform;
        foreach (string sound in EngineSounds)
            Make(sound, sounds.engineSoundsTransform);

        // The lights, exhausts and both cameras are held by RemoteCarDisableStuff.
        RemoteCarDisableStuff remote = car.AddComponent<RemoteCarDisableStuff>();
        remote.lights = Make("Lights", car.transform);
        remote.exhausts = Make("Exhausts", car.transform);
        remote.hoodCamera = Make("Hood Camera", car.transform, 0, 1.2f, 0.5f);
        remote.hoodCamera.AddComponent<Camera>();
        remote.wheelCamera = Make("Wheel Camera", car.transform, 1.1f, 0.4f, 1f);
        remote.wheelCamera.AddComponent<Camera>();

        Nametag tag = car.AddComponent<Nametag>();
        // The owner's name for the map view floats 20 above the car, and the nickname 2.5 above
        // it.
        tag.ownerNameMap = Make("Owner Name Map", car.transform, 0, 20, 0).AddComponent<TextMesh>();
        tag.playerNickName = Make("Player Nick Name", car.transform, 0, 2.5f, 0).AddComponent<TextMesh>();

        GameObject mirror = Make("Rear View Camera", car.transform, 0, 1.3f, 0.2f);
        // A 180-degree turn about y points the mirror camera backwards.
        mirror.transform.localRotation = Quaternion.Euler(0, 180, 0);
        mirror.AddComponent<Camera>();
        mirror.AddComponent<RearViewMirrorCam>();
        mirror.AddComponent<Rear_LayerCullDistance>();
        return car;
    }

    static GameObject ParkedCar(string name)
    {
        // Parked cars get no colour or damage scripts, and all of them share one blue-grey body
        // colour.
        GameObject car = Make(name);
        car.AddComponent<PhotonView>();
        car.AddComponent<Rigidbody>();
        Shape("Body", car.transform, m => PlanePrimitive.GenerateGeometry(m, 2, 4, 1, 1), new Color(0.3f, 0.3f, 0.6f));
        return car;
    }
}
