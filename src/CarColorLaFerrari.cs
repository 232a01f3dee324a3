/*
 * Recolors a car body from three scrollbars and persists the color in PlayerPrefs. OnEnable caches
 * the bars, then loads redColorLaFerrari, greenColorLaFerrari and blueColorLaFerrari, defaulting
 * each missing key to the material's channel. It then moves the bars and paints the body with the
 * loaded color. Update copies the bars into the material every frame. OnDisable saves the last
 * values, and CarColorLaFerrariGame uses those keys to paint the car in play.
 */
using UnityEngine;

public class CarColorLaFerrari : MonoBehaviour {

    public GameObject containerColors;

    //r
    public GameObject redUIScrollbarGo;
    UIScrollBar redUIScrollbar;

    //g
    public GameObject greenUIScrollbarGo;
    UIScrollBar greenUIScrollbar;

    //b
    public GameObject blueUIScrollbarGo;
    UIScrollBar blueUIScrollbar;


    public GameObject carBody;

    public Color carColorInspector;

    /// <summary>
    /// Pre-load material color, used only as the PlayerPrefs default.
    /// </summary>
    Color bodyColor;

    float redColorLaFerrari;      //For Each 3 Colors 
    float greenColorLaFerrari;
    float blueColorLaFerrari;

    float redColorLaFerrariPrefs; //For Prefs
    float greenColorLaFerrariPrefs;
    float blueColorLaFerrariPrefs;



    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();



        // With nothing saved, a material of (0.5, 0.5, 0.5) loads as 0.5 on all three channels and
        // the body looks unchanged.
        redColorLaFerrariPrefs = PlayerPrefs.GetFloat("redColorLaFerrari", bodyColor.r);
        greenColorLaFerrariPrefs = PlayerPrefs.GetFloat("greenColorLaFerrari", bodyColor.g);
        blueColorLaFerrariPrefs = PlayerPrefs.GetFloat("blueColorLaFerrari", bodyColor.b);

        // Gives OnDisable the loaded values to save if it runs before any Update.
        redColorLaFerrari = redColorLaFerrariPrefs;
        greenColorLaFerrari = greenColorLaFerrariPrefs;
        blueColorLaFerrari = blueColorLaFerrariPrefs;

        // Syncing the bars to the loaded color stops Update from replacing it on the first frame.
        redUIScrollbar.value = redColorLaFerrariPrefs;
        greenUIScrollbar.value = greenColorLaFerrariPrefs;
        blueUIScrollbar.value = blueColorLaFerrariPrefs;


        // Alpha is fixed at 1 by this constructor.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorLaFerrariPrefs, greenColorLaFerrariPrefs, blueColorLaFerrariPrefs);

    }

    void Update()
    {

        redColorLaFerrari = redUIScrollbar.value;
        greenColorLaFerrari = greenUIScrollbar.value;
        blueColorLaFerrari = blueUIScrollbar.value;

        // Reapplied each frame, so the bars stay the only source of this color while enabled.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorLaFerrari, greenColorLaFerrari, blueColorLaFerrari);
    }

    void OnDisable()
    {



        // Saves the values from the latest frame, keeping what the bars last showed.
        PlayerPrefs.SetFloat("redColorLaFerrari", redColorLaFerrari);
        PlayerPrefs.SetFloat("greenColorLaFerrari", greenColorLaFerrari);
        PlayerPrefs.SetFloat("blueColorLaFerrari", blueColorLaFerrari);



    }
}
