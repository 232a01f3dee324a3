/*
 * Tints car 8's body from three scrollbars, one per RGB channel, and persists the choice in
 * PlayerPrefs under keys ending in _Car_8. OnEnable restores the saved channels, or the material's
 * color if there are none, to the scrollbars and the body. Update then follows the scrollbars
 * every frame. OnDisable saves them for CarColor_Car_8_Game.
 */
using UnityEngine;

public class CarColor_Car_8 : MonoBehaviour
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
    /// Channel values refreshed by Update and saved by OnDisable.
    /// </summary>
    float redColorCar_8;
    float greenColorCar_8;
    float blueColorCar_8;


    float redColorCar_8Prefs;
    float greenColorCar_8Prefs;
    float blueColorCar_8Prefs;


    void OnEnable()
    {
        // Set body Color
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // The material channel is the default when no key is stored; for example, g = 0.5 starts
        // the green slider at 0.5.
        redColorCar_8Prefs = PlayerPrefs.GetFloat("redColorCar_8", bodyColor.r);
        greenColorCar_8Prefs = PlayerPrefs.GetFloat("greenColorCar_8", bodyColor.g);
        blueColorCar_8Prefs = PlayerPrefs.GetFloat("blueColorCar_8", bodyColor.b);

        // Seeded so that OnDisable saves the loaded values if no Update has run.
        redColorCar_8 = redColorCar_8Prefs;
        greenColorCar_8 = greenColorCar_8Prefs;
        blueColorCar_8 = blueColorCar_8Prefs;

        // Update UIScrollBars
        redUIScrollbar.value = redColorCar_8Prefs;
        greenUIScrollbar.value = greenColorCar_8Prefs;
        blueUIScrollbar.value = blueColorCar_8Prefs;

        // Update colors from savings 
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_8Prefs, greenColorCar_8Prefs, blueColorCar_8Prefs);
    }

    void Update()
    {
        // get scrollbars values
        redColorCar_8 = redUIScrollbar.value;
        greenColorCar_8 = greenUIScrollbar.value;
        blueColorCar_8 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar_8, greenColorCar_8, blueColorCar_8);
    }

    void OnDisable()
    {
        // Save values
        PlayerPrefs.SetFloat("redColorCar_8", redColorCar_8);
        // These key names are shared with CarColor_Car_8_Game, so the two classes must stay in
        // step.
        PlayerPrefs.SetFloat("greenColorCar_8", greenColorCar_8);
        PlayerPrefs.SetFloat("blueColorCar_8", blueColorCar_8);
    }
}
