/*
 * Lets the player tint car 53 with one scrollbar per RGB channel and remembers the result in
 * PlayerPrefs under keys ending in _Car_53. Enabling restores the saved channels, or the
 * material's current color if none are saved, to the scrollbars and the body. Every frame
 * afterwards the scrollbars drive the material color. Disabling stores the last values for
 * CarColor_Car_53_Game.
 */
using UnityEngine;

public class CarColor_Car_53 : MonoBehaviour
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
    /// Live channel values, updated from the scrollbars each frame and written out by OnDisable.
    /// </summary>
    float redColorCar_53;
    float greenColorCar_53;
    float blueColorCar_53;


    float redColorCar_53Prefs;
    float greenColorCar_53Prefs;
    float blueColorCar_53Prefs;


    void OnEnable()
    {
        // Set body Color
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // GetFloat returns the material channel when the key is missing; for example, a body with
        // b = 0.2 and no saved blue gets a blue slider at 0.2.
        redColorCar_53Prefs = PlayerPrefs.GetFloat("redColorCar_53", bodyColor.r);
        greenColorCar_53Prefs = PlayerPrefs.GetFloat("greenColorCar_53", bodyColor.g);
        blueColorCar_53Prefs = PlayerPrefs.GetFloat("blueColorCar_53", bodyColor.b);

        // Set now so that saving without any Update having run keeps the loaded color.
        redColorCar_53 = redColorCar_53Prefs;
        greenColorCar_53 = greenColorCar_53Prefs;
        blueColorCar_53 = blueColorCar_53Prefs;

        // Update UIScrollBars
        redUIScrollbar.value = redColorCar_53Prefs;
        greenUIScrollbar.value = greenColorCar_53Prefs;
        blueUIScrollbar.value = blueColorCar_53Prefs;

        // Update colors from savings 
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_53Prefs, greenColorCar_53Prefs, blueColorCar_53Prefs);
    }

    void Update()
    {
        // get scrollbars values
        redColorCar_53 = redUIScrollbar.value;
        greenColorCar_53= greenUIScrollbar.value;
        blueColorCar_53 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_53, greenColorCar_53, blueColorCar_53);
    }

    /// <summary>
    /// The keys must stay identical to those read in OnEnable and in the _Game class, or the choice
    /// is lost.
    /// </summary>
    void OnDisable()
    {
        // Save values
        PlayerPrefs.SetFloat("redColorCar_53", redColorCar_53);
        PlayerPrefs.SetFloat("greenColorCar_53", greenColorCar_53);
        PlayerPrefs.SetFloat("blueColorCar_53", blueColorCar_53);
    }
}
