/*
 * Lets the player tint a car body with three scrollbars, one each for red, green and blue, and
 * stores the choice in PlayerPrefs under keys ending in _Car_13. OnEnable loads the saved channels
 * into the scrollbars and the material. Update copies the scrollbar values onto the material every
 * frame. OnDisable writes them back under the keys that CarColor_Car_13_Game reads.
 */
using UnityEngine;

public class CarColor_Car_13 : MonoBehaviour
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
    /// Working channel values, which Update refreshes every frame and OnDisable saves.
    /// </summary>
    float redColorCar_13;
    float greenColorCar_13;
    float blueColorCar_13;


    float redColorCar_13Prefs;
    float greenColorCar_13Prefs;
    float blueColorCar_13Prefs;


    void OnEnable()
    {
        // Set body Color
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // The fallback is the material color, read before the material is overwritten below, so
        // with no saved key the slider starts at the body's current channel (r = 0.8 gives 0.8).
        redColorCar_13Prefs = PlayerPrefs.GetFloat("redColorCar_13", bodyColor.r);
        greenColorCar_13Prefs = PlayerPrefs.GetFloat("greenColorCar_13", bodyColor.g);
        blueColorCar_13Prefs = PlayerPrefs.GetFloat("blueColorCar_13", bodyColor.b);

        // Seeded here so that OnDisable saves the loaded values rather than zeros if the component
        // is disabled before Update runs.
        redColorCar_13 = redColorCar_13Prefs;
        greenColorCar_13 = greenColorCar_13Prefs;
        blueColorCar_13 = blueColorCar_13Prefs;

        // Update UIScrollBars
        redUIScrollbar.value = redColorCar_13Prefs;
        greenUIScrollbar.value = greenColorCar_13Prefs;
        blueUIScrollbar.value = blueColorCar_13Prefs;

        // Update colors from savings 
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_13Prefs, greenColorCar_13Prefs, blueColorCar_13Prefs);
    }

    void Update()
    {
        // get scrollbars values
        redColorCar_13 = redUIScrollbar.value;
        greenColorCar_13= greenUIScrollbar.value;
        blueColorCar_13 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_13, greenColorCar_13, blueColorCar_13);
    }

    /// <summary>
    /// Unity also calls this on destroy, so the last slider position is what persists.
    /// </summary>
    void OnDisable()
    {
        // Save values
        PlayerPrefs.SetFloat("redColorCar_13", redColorCar_13);
        PlayerPrefs.SetFloat("greenColorCar_13", greenColorCar_13);
        PlayerPrefs.SetFloat("blueColorCar_13", blueColorCar_13);
    }
}
