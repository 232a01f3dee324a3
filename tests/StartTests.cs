/*
 * Runs the game from its first scene in two ways. The splash is checked in process through the
 * host, and the whole program is also started as a separate process with commands written to its
 * standard input. RaceTests carries a showroom choice into the single-player race and checks the
 * spawned car, the parked cars, the nametags, the key bindings and the damage. Choices are seeded
 * through PlayerPrefs, and the separate process gets its own temporary prefs file through
 * OtherPlayer.StartInfo.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void SplashShowsPlayAfterTwoSecondsAndItOpensTheShowroom()
    {
        Assert.True(Screen.fullScreen);
        Assert.True(Host.BoundAtlases.ContainsKey(GameScenes.Atlas));
        // At 1.9 s the Play button does not exist yet, so the click is reported on the screen and
        // the splash stays.
        Run("wait 1.9", "click LoadLevelCarShowroom");
        Assert.Contains("no button: LoadLevelCarShowroom", screen.ToString());
        Assert.Equal("Splash", SceneManager.GetActiveScene().name);

        // By 2.1 s the button has appeared. Escape then leaves full screen before the click.
        Run("wait 0.2", "key Escape");
        Assert.False(Screen.fullScreen);
        Run("click LoadLevelCarShowroom");
        Assert.Equal("CarShowroom", SceneManager.GetActiveScene().name);
    }

    /// <summary>The real start, as a person runs it: commands in, the screen and the page out.</summary>
    [Fact]
    public void TheStartOpensTheStudioAndDownloadAddressesThroughThePage()
    {
        // A new path on each run gives this process its own saved choices. The file is deleted
        // after the process exits.
        string prefs = Path.Combine(Path.GetTempPath(), "start-" + System.Guid.NewGuid() + ".json");
        using (Process game = Process.Start(OtherPlayer.StartInfo(prefs)))
        {
            game.StandardInput.Write("wait 2.1\nclick GoToSeldeliaGames_Blank\nclick LoadLevelCarShowroom\nwait 0.3\n"
                + "click GoToSeldeliaGames_Blank\nclick GoToDownloadGame_Blank\nshow\n");
            // Closing input ends the command list, so the program exits and ReadToEnd returns the
            // whole transcript.
            game.StandardInput.Close();
            string output = game.StandardOutput.ReadToEnd();
            game.WaitForExit();

            // The same-named button opens one page on the splash and another in the showroom. The
            // newline pins the end of the second address, so the longer download address cannot
            // satisfy that check.
            Assert.Contains("openWindow: http://www.studio.example/", output);
            Assert.Contains("openWindow: http://www.studio-games.example/\n", output);
            Assert.Contains("openWindow: http://www.studio-games.example/download/", output);
            // The show command prints the screen, and with the new prefs file the car label reads
            // Car 57.
            Assert.Contains("Car Name: label \"Car 57\"", output);
        }
        File.Delete(prefs);
    }
}

public class RaceTests : GameTest
{
    [Fact]
    public void SinglePlayerRaceSpawnsTheChosenCarInItsColourWithParkedCarsAndItsKeysAct()
    {
        PlayerPrefs.SetFloat("redColorCar_4", 0.3f);
        PlayerPrefs.SetFloat("greenColorCar_4", 0.4f);
        PlayerPrefs.SetFloat("blueColorCar_4", 0.5f);
        OpenShowroom();
        // Select_Car3 is the car saved under the _4 colour keys, and the two-second wait covers
        // loading the race.
        Run("click Select_Car3", "click LoadLevel_SinglePlayer", "wait 2");
        Assert.Equal("MCM_Scene1Game", SceneManager.GetActiveScene().name);

        GameObject car = Find<Mesh_Damage_RCC>().gameObject;
        // The spawned car is found through its damage script and is a copy of Car 4.
        Assert.Equal("Car 4(Clone)", car.name);
        Near(Find<SpawnPointDev>().transform.position, car.transform.position);
        Assert.Equal(new Color(0.3f, 0.4f, 0.5f), car.transform.Find("Body").GetComponent<Renderer>().material.color);

        GameObject[] parked = Host.LiveObjects().Where(go => go.name.StartsWith("Parked Car ")).ToArray();
        // Parked cars are optional, at most three, and any that appear sit at z 18.81 or 30.
        Assert.InRange(parked.Length, 0, 3);
        foreach (GameObject p in parked)
            Assert.Contains(p.transform.position.z, new[] { 18.81f, 30f });

        Nametag tags = car.GetComponent<Nametag>();
        // In single player the nametag script and both of its labels are off.
        Assert.False(tags.enabled);
        Assert.False(tags.ownerNameMap.gameObject.activeSelf);
        Assert.False(tags.playerNickName.gameObject.activeSelf);
        Assert.Equal(25f, tags.ownerNameMap.characterSize);

        Run("key J");
        // J changes which engine sound object is active.
        Assert.True(car.transform.Find("Engine Sounds/01 V8_american_classic").gameObject.activeSelf);
        Assert.False(car.transform.Find("Engine Sounds/00 i6_german_1").gameObject.activeSelf);

        Camera mirror = car.transform.Find("Rear View Camera").GetComponent<Camera>();
        Camera map = Find<MCM_GameManager>().mapCamera;
        // M turns the rear mirror on. T shows the map camera and hides the mirror, and a second T
        // reverses both.
        Run("key M");
        Assert.True(mirror.enabled);
        Run("key T");
        Assert.True(map.enabled && MCM_GameManager.mapCamViewActive);
        Assert.False(mirror.enabled);
        Run("key T");
        Assert.False(map.enabled || MCM_GameManager.mapCamViewActive);
        Assert.True(mirror.enabled);

        Mesh body = car.transform.Find("Body").GetComponent<MeshFilter>().mesh;
        Vector3[] before = body.vertices;
        // A hit of 3 leaves the body unchanged. A hit of 30 dents the front, moving the
        // third-to-last vertex back by more than 0.1, while vertex 0 stays where it is.
        Run("hit 3");
        Assert.Equal(before, body.vertices);
        Run("hit 30");
        Vector3[] after = body.vertices;
        Assert.True(after[after.Length - 3].z < before[before.Length - 3].z - 0.1f, "the front is dented");
        Assert.Equal(before[0], after[0]);
    }
}
