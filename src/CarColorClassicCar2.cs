/*
 * Lets the player tint a car body with three scrollbars and keeps the choice in PlayerPrefs. When
 * enabled, it loads the saved red, green and blue values, falling back to the material's current
 * color, pushes them into the scrollbars and paints the body. Each frame, Update reads the bars
 * back and repaints, so the bars drive the color while the component is enabled. On disable, the
 * last values are stored under the keys that CarColorClassicCar2Game reads to paint the car in
 * play.
 */
using UnityEngine;

public class CarColorClassicCar2 : MonoBehaviour {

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
    /// The body color before saved values are applied; used only as the fallback when a key is
    /// missing.
    /// </summary>
    Color bodyColor;

    float redColorClassicCar2;      //For Each 3 Colors 
    float greenColorClassicCar2;
    float blueColorClassicCar2;

    float redColorClassicCar2Prefs; //For Prefs
    float greenColorClassicCar2Prefs;
    float blueColorClassicCar2Prefs;



    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();



        // GetFloat returns the second argument only when the key was never saved, so on a first
        // run a body of (1, 0, 0) loads as 1, 0, 0 and looks unchanged.
        redColorClassicCar2Prefs = PlayerPrefs.GetFloat("redColorClassicCar2", bodyColor.r);
        greenColorClassicCar2Prefs = PlayerPrefs.GetFloat("greenColorClassicCar2", bodyColor.g);
        blueColorClassicCar2Prefs = PlayerPrefs.GetFloat("blueColorClassicCar2", bodyColor.b);

        // Seeding the working fields lets OnDisable write back the loaded values even if Update
        // never ran.
        redColorClassicCar2 = redColorClassicCar2Prefs;
        greenColorClassicCar2 = greenColorClassicCar2Prefs;
        blueColorClassicCar2 = blueColorClassicCar2Prefs;

        // Needed because Update takes the color from the bars every frame; without this the first
        // frame would repaint from wherever the bars were left.
        redUIScrollbar.value = redColorClassicCar2Prefs;
        greenUIScrollbar.value = greenColorClassicCar2Prefs;
        blueUIScrollbar.value = blueColorClassicCar2Prefs;


        // The three-argument Color sets alpha to 1, replacing any alpha the material had.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorClassicCar2Prefs, greenColorClassicCar2Prefs, blueColorClassicCar2Prefs);

    }

    void Update()
    {

        redColorClassicCar2 = redUIScrollbar.value;
        greenColorClassicCar2 = greenUIScrollbar.value;
        blueColorClassicCar2 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorClassicCar2, greenColorClassicCar2, blueColorClassicCar2);
    }

    void OnDisable()
    {



        // Saves the values read by the last Update, so leaving the picker keeps what the bars
        // showed.
        PlayerPrefs.SetFloat("redColorClassicCar2", redColorClassicCar2);
        PlayerPrefs.SetFloat("greenColorClassicCar2", greenColorClassicCar2);
        PlayerPrefs.SetFloat("blueColorClassicCar2", blueColorClassicCar2);



    }
}
