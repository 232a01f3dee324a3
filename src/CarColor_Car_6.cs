/*
 * Edits car 6's body color with red, green and blue scrollbars and saves it in PlayerPrefs under
 * keys ending in _Car_6. OnEnable reads the saved channels, falling back to the material's color,
 * and sets the scrollbars and the material. Update mirrors the scrollbars onto the material every
 * frame. OnDisable saves the values for CarColor_Car_6_Game.
 */
using UnityEngine;

public class CarColor_Car_6 : MonoBehaviour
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
    /// Channel values tracked between Update and OnDisable.
    /// </summary>
    float redColorCar_6;
    float greenColorCar_6;
    float blueColorCar_6;


    float redColorCar_6Prefs;
    float greenColorCar_6Prefs;
    float blueColorCar_6Prefs;


    void OnEnable()
    {
        // Set body Color
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // bodyColor is read before the material is overwritten, so it still holds the body's
        // original channels for use as defaults when no key exists.
        redColorCar_6Prefs = PlayerPrefs.GetFloat("redColorCar_6", bodyColor.r);
        greenColorCar_6Prefs = PlayerPrefs.GetFloat("greenColorCar_6", bodyColor.g);
        blueColorCar_6Prefs = PlayerPrefs.GetFloat("blueColorCar_6", bodyColor.b);

        // Initialized from the loaded values so a disable before the first Update does not save
        // zeros.
        redColorCar_6 = redColorCar_6Prefs;
        greenColorCar_6 = greenColorCar_6Prefs;
        blueColorCar_6 = blueColorCar_6Prefs;

        // Update UIScrollBars
        redUIScrollbar.value = redColorCar_6Prefs;
        greenUIScrollbar.value = greenColorCar_6Prefs;
        blueUIScrollbar.value = blueColorCar_6Prefs;

        // Update colors from savings 
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_6Prefs, greenColorCar_6Prefs, blueColorCar_6Prefs);
    }

    void Update()
    {
        // get scrollbars values
        redColorCar_6 = redUIScrollbar.value;
        greenColorCar_6 = greenUIScrollbar.value;
        blueColorCar_6 = blueUIScrollbar.value;

        // Written every frame even when the sliders have not moved, so the body always matches the
        // current slider position.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_6, greenColorCar_6, blueColorCar_6);
    }

    void OnDisable()
    {
        // Save values
        PlayerPrefs.SetFloat("redColorCar_6", redColorCar_6);
        PlayerPrefs.SetFloat("greenColorCar_6", greenColorCar_6);
        PlayerPrefs.SetFloat("blueColorCar_6", blueColorCar_6);
    }
}
