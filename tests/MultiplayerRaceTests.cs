/*
 * Runs a race room between this process and a second player: the second creates a room on map 1
 * with its car and colour choices, and this side saves its own choices, joins from the room list
 * and checks, object by object, what each side sees. Cars are found by their spawned names, and
 * the second player's screen text is read back to compare colours and to count parked cars.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MultiplayerRaceTests : NetworkTest
{
    /// <summary>
    /// Spawned cars carry the prefab name with "(Clone)"; gives null until that car exists.
    /// </summary>
    static GameObject Car(string name)
    {
        return Host.LiveObjects().FirstOrDefault(go => go.name == name + "(Clone)");
    }

    [Fact]
    public void TwoPlayersSeeEachOthersCarsColoursAndNamesAndTheMastersParkedCars()
    {
        // selectedCarPref 3 with colour keys ending _4 spawns Car 4; this side's 5 with _6 keys
        // spawns Car 6.
        using (OtherPlayer master = new OtherPlayer(server.Port, "{\"selectedMapPref\":\"1\",\"roomName\":\"race night\",\"playerName\":\"First\","
            + "\"selectedCarPref\":\"3\",\"redColorCar_4\":\"0.3\",\"greenColorCar_4\":\"0.4\",\"blueColorCar_4\":\"0.5\"}"))
        {
            master.Send("wait 2.1", "click LoadLevelCarShowroom", "wait 0.3", "click LoadLevel_MCM_Lobby", "wait 1", "click Create Room");
            master.WaitFor("Ground: renderer");

            PlayerPrefs.SetString("playerName", "Second");
            PlayerPrefs.SetInt("selectedCarPref", 5);
            PlayerPrefs.SetFloat("redColorCar_6", 0.6f);
            PlayerPrefs.SetFloat("greenColorCar_6", 0.7f);
            PlayerPrefs.SetFloat("blueColorCar_6", 0.8f);
            OpenLobby();
            Until(() => Drawn("race night  ( map 1 )     1/10"), "the room in the list");
            Text loading = Find<NetworkMenu>().loadingText1;

            Run("click Join");
            Until(() => SceneManager.GetActiveScene().name == "MCM_Scene1Game" && Car("Car 4") != null && Car("Car 6") != null, "both cars");
            Run("wait 0.1");
            Assert.Matches(new Regex(@"^Loading: \d+%$"), loading.text);
            Assert.True(Addressables.GetDownloadSizeAsync("MCM_Scene2Game").Result > 0, "only the room's map was downloaded");

            GameObject other = Car("Car 4");
            Renderer body = other.transform.Find("Body").GetComponent<Renderer>();
            // The other car's colour arrives over the network, so it is waited for rather than
            // read at once.
            Until(() => body.material.color.Equals(new Color(0.3f, 0.4f, 0.5f)), "the other's colour");
            RemoteCarDisableStuff remote = other.GetComponent<RemoteCarDisableStuff>();
            // On a remote car the owner-only parts are switched off: lights, exhausts, cameras,
            // engine-sound choice and mirror.
            Assert.False(remote.lights.activeSelf || remote.exhausts.activeSelf || remote.hoodCamera.activeSelf || remote.wheelCamera.activeSelf);
            Assert.False(other.GetComponent<CarEngineSoundsConfig>().enabled);
            Assert.False(other.GetComponentsInChildren<RearViewMirrorCam>()[0].enabled);
            Nametag tags = other.GetComponent<Nametag>();
            Assert.Equal("First", tags.ownerNameMap.text);
            Assert.Equal("First", tags.playerNickName.text);

            // Own car: the map label shows the local name but the floating nickname is hidden.
            Nametag mine = Car("Car 6").GetComponent<Nametag>();
            Assert.Equal("Second", mine.ownerNameMap.text);
            Assert.False(mine.playerNickName.gameObject.activeSelf);
            Assert.Equal(new Color(0.6f, 0.7f, 0.8f), Car("Car 6").transform.Find("Body").GetComponent<Renderer>().material.color);

            // The master's parked cars are all out 1.2 s after its map started.
            master.Send("wait 1.3");
            string screen = master.WaitFor("Player Nick Name: text \"Second\"");
            Assert.Contains("Body: renderer RGBA(0.600, 0.700, 0.800, 1.000)", screen);
            // Counts the master's parked cars by their shared body colour on its screen.
            int parked = Regex.Matches(screen, @"renderer RGBA\(0\.300, 0\.300, 0\.600").Count;
            PhotonView[] parkedHere = new PhotonView[0];
            Until(() => (parkedHere = Host.LiveObjects().Where(go => go.name.StartsWith("Parked Car ")).Select(go => go.GetComponent<PhotonView>()).ToArray()).Length == parked, "the master's parked cars: " + parked + " there, " + parkedHere.Length + " here\n" + screen);
            // Parked cars belong to the scene, not a player: no owner, and not this side's.
            Assert.All(parkedHere, view => Assert.True(view.owner == null && !view.isMine));
        }
    }
}
