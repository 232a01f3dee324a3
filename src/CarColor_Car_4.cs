/*
 * Drives the body color of car 4 from three channel scrollbars and persists it in PlayerPrefs
 * under keys ending in _Car_4. On enable the saved channels, or the material's own color when
 * nothing is saved, fill both the scrollbars and the material. Each frame the scrollbar values are
 * written onto the material. On disable they are saved for CarColor_Car_4_Game to use in play.
 */
using UnityEngine;

public class CarColor_Car_4 : MonoBehaviour
{
    public GameObject containerColors;

    public GameObject redUIScrollbarGo;
    private UIScrollBar redUIScrollbar;

    public GameObject greenUIScrollbarGo;
    private UIScrollBar greenUIScrollbar;

    public GameObject blueUIScrollbarGo;
    private UIScrollBar blueUIScrollbar;

    public GameObject carBody;
    Color bodyColor;
    public Color carColorInspector;

    /// <summary>
    /// Current channel values, set from the scrollbars each frame and saved by OnDisable.
    /// </summary>
    float redColorCar_4;
    float greenColorCar_4;
    float blueColorCar_4;


    float redColorCar_4Prefs;
    float greenColorCar_4Prefs;
    float blueColorCar_4Prefs;


    void OnEnable()
    {
        // Set body Color
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // Defaults come from bodyColor, captured before the material is recolored further down, so
        // a first run shows the body's existing tint on the sliders.
        redColorCar_4Prefs = PlayerPrefs.GetFloat("redColorCar_4", bodyColor.r);
        greenColorCar_4Prefs = PlayerPrefs.GetFloat("greenColorCar_4", bodyColor.g);
        blueColorCar_4Prefs = PlayerPrefs.GetFloat("blueColorCar_4", bodyColor.b);

        // Copied so that an immediate disable, with no Update in between, saves the loaded values
        // and not zeros.
        redColorCar_4 = redColorCar_4Prefs;
        greenColorCar_4 = greenColorCar_4Prefs;
        blueColorCar_4 = blueColorCar_4Prefs;

        // Update UIScrollBars
        redUIScrollbar.value = redColorCar_4Prefs;
        greenUIScrollbar.value = greenColorCar_4Prefs;
        blueUIScrollbar.value = blueColorCar_4Prefs;

        // Update colors from savings 
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_4Prefs, greenColorCar_4Prefs, blueColorCar_4Prefs);
    }

    void Update()
    {
        // get scrollbars values
        redColorCar_4 = redUIScrollbar.value;
        greenColorCar_4 = greenUIScrollbar.value;
        blueColorCar_4 = blueUIScrollbar.value;

        // The three-argument Color constructor sets alpha to 1, whatever alpha the material had.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_4, greenColorCar_4, blueColorCar_4);
    }

    void OnDisable()
    {
        // Save values
        PlayerPrefs.SetFloat("redColorCar_4", redColorCar_4);
        PlayerPrefs.SetFloat("greenColorCar_4", greenColorCar_4);
        PlayerPrefs.SetFloat("blueColorCar_4", blueColorCar_4);
    }
}
