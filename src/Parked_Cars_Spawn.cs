/*
 * Spawns up to three randomly chosen parked-car prefabs, each at one of several fixed slots in
 * whichever of three game scenes is active. Awake caches the play-mode preference and the scene
 * name, and draws one prefab index per car. Start then rolls whether each car appears and
 * schedules that car's spawn method with a staggered delay. In single player the prefab is loaded
 * and instantiated through Addressables, then moved into place when the instance arrives; in
 * multiplayer only the master client spawns, creating room-owned Photon scene objects directly at
 * the chosen position and rotation. Awake must run before Start because the spawn methods read the
 * state it sets.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.SceneManagement;

public class Parked_Cars_Spawn : Photon.MonoBehaviour
{
    /// <summary>
    /// The same string is the Addressables key in single player and the Photon prefab name in
    /// multiplayer, so each entry must resolve under both; with 32 entries a valid index is 0..31,
    /// and index 5 selects "Parked Car 8".
    /// </summary>
    private readonly string[] parkedCarNames = {
        "Parked Car 1",
        "Parked Car 3",
        "Parked Car 4",
        "Parked Car 5",
        "Parked Car 6",
        "Parked Car 8",
        "Parked Car 10",
        "Parked Car 11",
        "Parked Car 13",
        "Parked Car 17",
        "Parked Car 18",
        "Parked Car 21",
        "Parked Car 22",
        "Parked Car 23",
        "Parked Car 26",
        "Parked Car 27",
        "Parked Car 29",
        "Parked Car 30",
        "Parked Car 35",
        "Parked Car 38",
        "Parked Car 40",
        "Parked Car 42",
        "Parked Car 43",
        "Parked Car 45",
        "Parked Car 48",
        "Parked Car 49",
        "Parked Car 50",
        "Parked Car 52",
        "Parked Car 53",
        "Parked Car 57",
        "Parked Car 59",
        "Parked Car 60"
    };

    /// <summary>
    /// Only the exact values "SinglePlayer" and "MultiPlayer" lead to any spawning; every other
    /// stored value spawns nothing.
    /// </summary>
    string single_Multi_Pref;

    /// <summary>
    /// Only X varies for scene 1; the spawn methods fix Y at 0.5 and Z at 18.81, so each entry is
    /// one slot along a row.
    /// </summary>
    readonly float[] scene1_Vector3X_FirstCar_Floats =
    {
        492.430f, 489.350f, 486.26f, 483.17f, 480.115f, 477.000f, 473.900f
    };

    readonly float[] scene1_Vector3X_SecondCar_Floats =
    {
        467.790f, 464.660f, 461.540f, 458.490f, 455.420f, 452.330f, 446.240f
    };

    /// <summary>
    /// Some X values repeat from the first car's table, but this car is placed at Z 30, a different
    /// row.
    /// </summary>
    readonly float[] scene1_Vector3X_ThirdCar_Floats =
    {
        492.430f, 486.26f, 480.115f, 473.900f, 464.660f, 458.490f, 455.420f, 452.330f, 446.240f
    };

    /// <summary>
    /// Scene 2 rows sit at Z -120.87 for the first car, -109.52 for the second and -109.32 for the
    /// third.
    /// </summary>
    readonly float[] scene2_Vector3X_FirstCar_Floats =
    {
        138.43f, 129.17f, 119.91f, 110.68f, 101.39f, 092.19f, 079.80f
    };

    readonly float[] scene2_Vector3X_SecondCar_Floats =
    {
        135.37f, 129.19f, 122.94f, 116.86f, 110.67f
    };

    readonly float[] scene2_Vector3X_ThirdCar_Floats =
    {
        107.51f, 101.39f, 095.24f, 089.05f, 082.88f
    };

    /// <summary>
    /// Scene 3 slots hold full positions because they do not share one axis; Y is still 0.5.
    /// </summary>
    readonly Vector3[] scene3_Vector3_FirstCar_Floats =
    {
        new Vector3(583.95f, 0.5f, 094.63f), new Vector3(574.99f, 0.5f, 092.14f), new Vector3(566.10f, 0.5f, 089.67f),
    };

    readonly Vector3[] scene3_Vector3_SecondCar_Floats =
    {
        new Vector3(536.186f, 0.5f, 042.87f), new Vector3(537.01f, 0.5f, 039.91f), new Vector3(537.82f, 0.5f, 037.02f),
    };

    readonly Vector3[] scene3_Vector3_ThirdCar_Floats =
    {
        new Vector3(551.89f, 0.5f, 039.32f), new Vector3(552.51f, 0.5f, 059.26f), new Vector3(546.58f, 0.5f, 057.57f),
    };


    /// <summary>
    /// Compared against three literal scene names in every spawn method; a name matching none of
    /// them leaves the single-player instance at the prefab's own transform and spawns nothing in
    /// multiplayer.
    /// </summary>
    string sceneName;
    /// <summary>
    /// Drawn independently, so two or all three cars can be the same model; each stays fixed after
    /// Awake, so a car's load and instantiate calls use the same key.
    /// </summary>
    int selected_ParkedCar_Index1;
    int selected_ParkedCar_Index2;
    int selected_ParkedCar_Index3;


    public void Awake()
    {
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        sceneName = SceneManager.GetActiveScene().name;

        // The int overload of Random.Range excludes its upper bound, giving 0..31 here.
        selected_ParkedCar_Index1 = UnityEngine.Random.Range(0, parkedCarNames.Length);
        selected_ParkedCar_Index2 = UnityEngine.Random.Range(0, parkedCarNames.Length);
        selected_ParkedCar_Index3 = UnityEngine.Random.Range(0, parkedCarNames.Length);
    }

    void Start()
    {
        Spawn_Parked_Cars();
    }

    void Spawn_Parked_Cars()
    {
        // Each draw is 0..4 and a car is skipped only on 2, so each appears independently four
        // times in five; draws of 2, 0, 4 spawn only the second and third cars.
        int random_Value_One = UnityEngine.Random.Range(0, 5);
        int random_Value_Two = UnityEngine.Random.Range(0, 5);
        int random_Value_Three = UnityEngine.Random.Range(0, 5);

        if (single_Multi_Pref == "SinglePlayer")
        {
            // Invoke finds the method by name, so nameof keeps the call tied to the method; the
            // 0.4, 0.8 and 1.2 second delays stagger the spawns.
            if (random_Value_One != 2)
                Invoke(nameof(SpawnFirstCar_SinglePlayer), 0.4f);

            if (random_Value_Two != 2)
                Invoke(nameof(SpawnSecondCar_SinglePlayer), 0.8f);

            if (random_Value_Three != 2)
                Invoke(nameof(SpawnThirdCar_SinglePlayer), 1.2f);
        }
        else if (single_Multi_Pref == "MultiPlayer" && PhotonNetwork.isMasterClient)
        {
            // Non-master clients schedule nothing; they receive the master's scene objects through
            // Photon.
            if (random_Value_One != 2)
                Invoke(nameof(SpawnFirstCar_MultiPlayer), 0.4f);

            if (random_Value_Two != 2)
                Invoke(nameof(SpawnSecondCar_MultiPlayer), 0.8f);

            if (random_Value_Three != 2)
                Invoke(nameof(SpawnThirdCar_MultiPlayer), 1.2f);
        }
    }



    void SpawnFirstCar_SinglePlayer()
    {
        // InstantiateAsync below loads the same key on its own, so this handle only keeps the
        // asset referenced until the instance exists.
        Addressables.LoadAssetAsync<GameObject>(parkedCarNames[selected_ParkedCar_Index1])

        .Completed += operation =>
        {
            // Arguments are no parent, instantiateInWorldSpace false and trackHandle true, so the
            // instance can later be freed with Addressables.ReleaseInstance.
            Addressables.InstantiateAsync(parkedCarNames[selected_ParkedCar_Index1], null, false, true)

              .Completed += op =>
              {
                  // Released inside the instantiate callback, after the instance holds its own
                  // reference, so the asset's reference count does not reach zero in between.
                  Addressables.Release(operation);
                  if (sceneName == "MCM_Scene1Game")
                  {
                      GameObject spawnedObj = op.Result;
                      // For example, Random.Range(0, 7) returning 3 places the car at (483.17,
                      // 0.5, 18.81).
                      spawnedObj.transform.position = new Vector3(scene1_Vector3X_FirstCar_Floats[UnityEngine.Random.Range(0, scene1_Vector3X_FirstCar_Floats.Length)], 0.5F, 018.81f);
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                  }
                  #region Scene2_FirstCarCoordinates
                  else if (sceneName == "MCM_Scene2Game")
                  {
                      GameObject spawnedObj = op.Result;
                      spawnedObj.transform.position = new Vector3(scene2_Vector3X_FirstCar_Floats[UnityEngine.Random.Range(0, scene2_Vector3X_FirstCar_Floats.Length)], 0.5F, -120.87f);
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                  }
                  #endregion
                  else if (sceneName == "MCM_Scene3Game")
                  {
                      GameObject spawnedObj = op.Result;
                      // The whole position comes from one table entry rather than being built from
                      // a single coordinate.
                      spawnedObj.transform.position = scene3_Vector3_FirstCar_Floats[UnityEngine.Random.Range(0, scene3_Vector3_FirstCar_Floats.Length)];
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 164.11f, 0f));
                  }
              };
        };
    }

    void SpawnSecondCar_SinglePlayer()
    {
        // Same load, instantiate and release sequence as the first car, using the second index and
        // the second car's slot tables.
        Addressables.LoadAssetAsync<GameObject>(parkedCarNames[selected_ParkedCar_Index2])

        .Completed += operation =>
        {
            Addressables.InstantiateAsync(parkedCarNames[selected_ParkedCar_Index2], null, false, true)

              .Completed += op =>
              {
                  Addressables.Release(operation);
                  if (sceneName == "MCM_Scene1Game")
                  {
                      GameObject spawnedObj = op.Result;
                      spawnedObj.transform.position = new Vector3(scene1_Vector3X_SecondCar_Floats[UnityEngine.Random.Range(0, scene1_Vector3X_SecondCar_Floats.Length)], 0.5F, 018.81f);
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                  }
                  #region Scene2_SecondCarCoordinates
                  else if (sceneName == "MCM_Scene2Game")
                  {
                      GameObject spawnedObj = op.Result;
                      spawnedObj.transform.position = new Vector3(scene2_Vector3X_SecondCar_Floats[UnityEngine.Random.Range(0, scene2_Vector3X_SecondCar_Floats.Length)], 0.5F, -109.52F);
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                  }
                  #endregion

                  else if (sceneName == "MCM_Scene3Game")
                  {
                      GameObject spawnedObj = op.Result;
                      spawnedObj.transform.position = scene3_Vector3_SecondCar_Floats[UnityEngine.Random.Range(0, scene3_Vector3_SecondCar_Floats.Length)];
                      // This car faces a different heading from the first and third cars in scene
                      // 3.
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, -105.6f, 0f));
                  }
              };
        };
    }

    void SpawnThirdCar_SinglePlayer()
    {
        // Same sequence again for the third index and the third car's tables.
        Addressables.LoadAssetAsync<GameObject>(parkedCarNames[selected_ParkedCar_Index3])

        .Completed += operation =>
        {
            Addressables.InstantiateAsync(parkedCarNames[selected_ParkedCar_Index3], null, false, true)

              .Completed += op =>
              {
                  Addressables.Release(operation);
                  if (sceneName == "MCM_Scene1Game")
                  {
                      GameObject spawnedObj = op.Result;
                      // The Z of 30 puts this car in the row apart from the first two cars in
                      // scene 1.
                      spawnedObj.transform.position = new Vector3(scene1_Vector3X_ThirdCar_Floats[UnityEngine.Random.Range(0, scene1_Vector3X_ThirdCar_Floats.Length)], 0.5F, 030f);
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 180f, 0f));
                  }
                  #region Scene2_ThirdCarCoordinates
                  else if (sceneName == "MCM_Scene2Game")
                  {
                      GameObject spawnedObj = op.Result;
                      spawnedObj.transform.position = new Vector3(scene2_Vector3X_ThirdCar_Floats[UnityEngine.Random.Range(0, scene2_Vector3X_ThirdCar_Floats.Length)], 0.5F, -109.32f);
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
                  }
                  #endregion

                  else if (sceneName == "MCM_Scene3Game")
                  {
                      GameObject spawnedObj = op.Result;
                      spawnedObj.transform.position = scene3_Vector3_ThirdCar_Floats[UnityEngine.Random.Range(0, scene3_Vector3_ThirdCar_Floats.Length)];
                      spawnedObj.transform.rotation = Quaternion.Euler(new Vector3(0f, 164.1f, 0f));
                  }
              };
        };
    }

    void SpawnFirstCar_MultiPlayer()
    {
        // Unlike single player, position and rotation are passed at creation, so the object never
        // appears at the prefab's default transform.
        if (sceneName == "MCM_Scene1Game")
        {
            // A scene object belongs to the room rather than to the master client; group 0 and
            // null data mean no extra instantiation parameters are sent.
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index1],

                    new Vector3(scene1_Vector3X_FirstCar_Floats[Random.Range(0, scene1_Vector3X_FirstCar_Floats.Length)], 0.5F, 018.81f),
                    Quaternion.Euler(new Vector3(0f, 180f, 0f)), 0, null);
        }
        #region Scene2_FirstCarCoordinates
        else if (sceneName == "MCM_Scene2Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index1],

                    new Vector3(scene2_Vector3X_FirstCar_Floats[Random.Range(0, scene2_Vector3X_FirstCar_Floats.Length)], 0.5F, -120.87f),
                    Quaternion.Euler(new Vector3(0f, 0f, 0f)), 0, null);
        }
        #endregion

        else if (sceneName == "MCM_Scene3Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index1],

                    scene3_Vector3_FirstCar_Floats[Random.Range(0, scene3_Vector3_FirstCar_Floats.Length)],
                    Quaternion.Euler(new Vector3(0f, 164.11f, 0f)), 0, null);
        }
    }

    /// <summary>
    /// Mirrors the first multiplayer method with the second index and the second car's tables and
    /// headings.
    /// </summary>
    void SpawnSecondCar_MultiPlayer()
    {
        if (sceneName == "MCM_Scene1Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index2],

                    new Vector3(scene1_Vector3X_SecondCar_Floats[Random.Range(0, scene1_Vector3X_SecondCar_Floats.Length)], 0.5F, 018.81f),
                    Quaternion.Euler(new Vector3(0f, 180f, 0f)), 0, null);
        }
        #region Scene2_SecondCarCoordinates
        else if (sceneName == "MCM_Scene2Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index2],

                    new Vector3(scene2_Vector3X_SecondCar_Floats[Random.Range(0, scene2_Vector3X_SecondCar_Floats.Length)], 0.5F, -109.52f),
                    Quaternion.Euler(new Vector3(0f, 0f, 0f)), 0, null);
        }
        #endregion

        else if (sceneName == "MCM_Scene3Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index2],

                    scene3_Vector3_SecondCar_Floats[Random.Range(0, scene3_Vector3_SecondCar_Floats.Length)],
                    Quaternion.Euler(new Vector3(0f, -105.6f, 0f)), 0, null);
        }
    }

    /// <summary>
    /// Mirrors the first multiplayer method with the third index, the Z 30 row in scene 1 and the
    /// third car's tables.
    /// </summary>
    void SpawnThirdCar_MultiPlayer()
    {
        if (sceneName == "MCM_Scene1Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index3],

                    new Vector3(scene1_Vector3X_ThirdCar_Floats[Random.Range(0, scene1_Vector3X_ThirdCar_Floats.Length)], 0.5F, 030f),
                    Quaternion.Euler(new Vector3(0f, 180f, 0f)), 0, null);
        }
        #region Scene2_ThirdCarCoordinates
        else if (sceneName == "MCM_Scene2Game")
        {
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index3],

                    new Vector3(scene2_Vector3X_ThirdCar_Floats[Random.Range(0, scene2_Vector3X_ThirdCar_Floats.Length)], 0.5F, -109.32f),
                    Quaternion.Euler(new Vector3(0f, 0f, 0f)), 0, null);
        }
        #endregion

        else if (sceneName == "MCM_Scene3Game")
        {
            // Scene 3 draws one of three full positions, as in the single-player method.
            PhotonNetwork.InstantiateSceneObject(parkedCarNames[selected_ParkedCar_Index3],

                    scene3_Vector3_ThirdCar_Floats[Random.Range(0, scene3_Vector3_ThirdCar_Floats.Length)],
                    Quaternion.Euler(new Vector3(0f, 164.47f, 0f)), 0, null);
        }
    }
}
