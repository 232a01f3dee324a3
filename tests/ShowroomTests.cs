/*
 * Plays the car showroom through the host's scripted commands (click, slide, key, wait). It checks
 * the menu script's state, the scene objects it switches and the PlayerPrefs it reads and writes.
 * Menu looks up the menu script again on each use, so it follows scene reloads. AssertShowing is
 * the shared check that exactly one chosen car out of 34 is active, named on the label, and has
 * only its own colour script on. Several tests seed PlayerPrefs before OpenShowroom, because the
 * saved choices are read when the showroom starts.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class ShowroomTests : GameTest
{
    NGUI_Methods_Showroom Menu { get { return Find<NGUI_Methods_Showroom>(); } }

    /// <summary>The colour scripts of the showroom that are enabled.</summary>
    Behaviour[] EnabledColourScripts()
    {
        // Colour scripts are recognised by a type name that begins with CarColor. Disabled ones
        // are dropped, so only the shown car's script should remain.
        return Menu.cars.SelectMany(c => c.GetComponents<Behaviour>()).Where(b => b.GetType().Name.StartsWith("CarColor") && b.enabled).ToArray();
    }

    void AssertShowing(int index)
    {
        Assert.Equal(new[] { index }, Enumerable.Range(0, 34).Where(i => Menu.cars[i].activeSelf));
        Assert.Equal(GameScenes.CarNames[index], Menu.carNameLabel.text);
        Type script = GameScenes.ColourScripts[index];
        // A car with no entry in GameScenes.ColourScripts must leave every colour script off.
        Assert.Equal(script == null ? new Type[0] : new[] { script }, EnabledColourScripts().Select(b => b.GetType()));
    }

    [Fact]
    public void StartRestoresTheSavedCarMapAndLut()
    {
        PlayerPrefs.SetInt("selectedCarPref", 5);
        PlayerPrefs.SetInt("selectedMapPref", 3);
        PlayerPrefs.SetInt("selectedLUTPref", 7);
        OpenShowroom();

        AssertShowing(5);
        Assert.Equal("Map 3", Menu.mapNameLabel.text);
        // Car items are 120 apart, so showing item 5 slides its parent to −600. LUT items are 80
        // apart, so item 7 sits at −560, but only after the LUT list has been opened.
        Assert.Equal(-5 * 120f, Menu.scrollViewItems[5].transform.parent.localPosition.x);
        Run("click TriggerOnClickVoidLUT");
        Assert.Equal(-7 * 80f, Menu.scrollViewItemsLUT[7].transform.parent.localPosition.x);
        Assert.True(Host.BoundAtlases.ContainsKey(GameScenes.Atlas));
    }

    [Fact]
    public void EachCarSelectionShowsOnlyThatCarAndIsSavedWhenTheShowroomCloses()
    {
        OpenShowroom();
        for (int i = 0; i < 34; i++)
        {
            // The wait lets each switch finish before the car, the label and the colour panel are
            // checked.
            Run("click Select_Car" + i, "wait 0.3");
            AssertShowing(i);
            // The colour panel is hidden only for car 27.
            Assert.Equal(i == 27 ? 0f : 1f, Menu.containerColors.GetComponent<UIWidget>().alpha);
        }
        Run("click Select_Car12");
        // Picking a car does not save it yet. The choice, 12, is written only when the showroom is
        // left for the lobby.
        Assert.Equal(0, PlayerPrefs.GetInt("selectedCarPref", 0));
        Run("click LoadLevel_MCM_Lobby");
        Assert.Equal(12, PlayerPrefs.GetInt("selectedCarPref", 0));
    }

    [Fact]
    public void ColourSlidersLoadPaintAndSaveUnderTheKeysTheRaceReads()
    {
        PlayerPrefs.SetFloat("redColorCar_4", 0.3f);
        PlayerPrefs.SetFloat("greenColorCar_4", 0.4f);
        PlayerPrefs.SetFloat("blueColorCar_4", 0.5f);
        OpenShowroom();
        // Index 3 is the car whose colours are stored under the _4 keys, the same keys the race
        // reads when it spawns Car 4.
        Run("click Select_Car3");
        Assert.Equal(new[] { 0.3f, 0.4f, 0.5f }, new[] { Menu.redUIScrollbar.value, Menu.greenUIScrollbar.value, Menu.blueUIScrollbar.value });

        Run("slide Red 0.9");
        Renderer body = Menu.cars[3].transform.Find("Body").GetComponent<Renderer>();
        Assert.Equal(new Color(0.9f, 0.4f, 0.5f), body.material.color);

        Run("click Select_Car14");
        // Switching to car 14 turns car 3's colour script off, and that writes the slider value
        // back to its key.
        Assert.Equal(0.9f, PlayerPrefs.GetFloat("redColorCar_4"));
        // The other cars' scripts were never on, so switching them off saved nothing.
        Assert.Equal(-1f, PlayerPrefs.GetFloat("redColorPagani", -1f));
        Assert.Equal(-1f, PlayerPrefs.GetFloat("redColorCar48", -1f));
    }

    [Fact]
    public void RandomColorKeepsEachSliderBetweenTheLimits()
    {
        OpenShowroom();
        for (int i = 0; i < 20; i++)
        {
            Run("click RandomColor");
            foreach (UIScrollBar bar in new[] { Menu.redUIScrollbar, Menu.greenUIScrollbar, Menu.blueUIScrollbar })
                Assert.InRange(bar.value, Menu.ScrollBarMinVal, Menu.ScrollBarMaxVal);
        }
    }

    [Fact]
    public void MapAndLutChoicesAreSavedAtOnce()
    {
        OpenShowroom();
        for (int map = 1; map <= 3; map++)
        {
            Run("click Select_Map" + map);
            Assert.Equal("Map " + map, Menu.mapNameLabel.text);
            // Unlike the car, each map is saved as soon as it is picked.
            Assert.Equal(map, PlayerPrefs.GetInt("selectedMapPref"));
        }
        for (int lut = 0; lut < 36; lut++)
        {
            // LUT buttons are numbered with two digits, from 00 to 35.
            Run("click Select_LUT_" + lut.ToString("00"));
            Assert.Equal(lut, PlayerPrefs.GetInt("selectedLUTPref"));
        }
        Run("click TriggerOnClickVoidLUT");
        // The last LUT, 35, puts its list at −35 · 80 = −2800.
        Assert.Equal(-35 * 80f, Menu.scrollViewItemsLUT[35].transform.parent.localPosition.x);
    }

    [Fact]
    public void OShowsAndHidesTheOptionsAndMovesTheLogoAndPaint()
    {
        OpenShowroom();
        Run("key O", "wait 0.3");
        // O toggles the options. The first press shows them and moves the logo and the paint panel
        // to one side, and the second press puts everything back.
        Assert.Equal(1f, Menu.gameOptionsWidget.alpha);
        Assert.Equal(new Vector3(57, 0, 0), Menu.MGLogoButton.transform.localPosition);
        Assert.Equal(new Vector3(-77, 2, 0), Menu.containerPaintTween.transform.localPosition);

        Run("key O", "wait 0.3");
        Assert.Equal(0f, Menu.gameOptionsWidget.alpha);
        Assert.Equal(new Vector3(-57, 30, 0), Menu.MGLogoButton.transform.localPosition);
        Assert.Equal(new Vector3(77, 2, 0), Menu.containerPaintTween.transform.localPosition);
    }

    [Fact]
    public void SinglePlayerDownloadsTheChosenMapWithProgressThenLoadsIt()
    {
        OpenShowroom();
        Run("click Select_Map2", "click LoadLevel_SinglePlayer", "wait 0.05");
        Assert.Equal("CarShowroom", SceneManager.GetActiveScene().name);
        // After 0.05 s the download is under way. The pattern allows 1 to 99 percent, so neither 0
        // nor a finished 100.
        Assert.Matches(@"^Loading: [1-9]\d?%$", Menu.loadingText1.text);
        Assert.Equal("SinglePlayer", PlayerPrefs.GetString("single_Multi_Pref"));

        Run("wait 0.5");
        // Map 2 was chosen, so map 2's scene is the one that loads.
        Assert.Equal("MCM_Scene2Game", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MultiPlayerOpensTheLobby()
    {
        OpenShowroom();
        Run("click LoadLevel_MCM_Lobby");
        Assert.Equal("MCM_Lobby", SceneManager.GetActiveScene().name);
        Assert.Equal("MultiPlayer", PlayerPrefs.GetString("single_Multi_Pref"));
    }

    [Fact]
    public void ShowroomEscapeLeavesFullScreenAndControlAltDClearsTheChoices()
    {
        OpenShowroom();
        Run("click Select_Map3");
        Run("key Escape");
        Assert.False(Screen.fullScreen);
        Run("key LeftControl LeftAlt D");
        // Control, Alt and D pressed together reset the saved choices, so the map saved as 3 reads
        // 0 again.
        Assert.Equal(0, PlayerPrefs.GetInt("selectedMapPref"));
    }
}
