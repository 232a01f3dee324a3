/*
 * Lets the player set one car body's color through red, green and blue UI scrollbars, saved in
 * PlayerPrefs under the Car11 keys read by CarColorCar11Game. On enable, the saved channels go
 * onto the scrollbars and the material, with the material's current color as the fallback. Update
 * keeps the material in step with the scrollbars each frame, and on disable the last channels are
 * stored.
 */
using UnityEngine;

public class CarColorCar11 : MonoBehaviour
{
    public GameObject containerColors;
    // UI Scrollbars.
    public GameObject redUIScrollbarGo;
    UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    UIScrollBar greenUIScrollbar;
    public GameObject blueUIScrollbarGo;
    UIScrollBar blueUIScrollbar;
    // Body object to Change color.
    public GameObject carBody;
    // Alt Color.
    public Color carColorInspector;
    Color bodyColor;
    // Float UI Color.
    float redColorCar11;
    float greenColorCar11;
    float blueColorCar11;
    // Float PlayerPrefs Color.
    float redColorCar11Prefs;
    float greenColorCar11Prefs;
    float blueColorCar11Prefs;

    void OnEnable()
    {
        // Get Body Actual Color.
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        // Find in scene the UI Scrollbars.
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();

        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // Example: with nothing saved and a material color of (1, 0, 0), the scrollbars open at 1,
        // 0 and 0; after a save they open at the stored values.
        redColorCar11Prefs = PlayerPrefs.GetFloat("redColorCar11", bodyColor.r);
        greenColorCar11Prefs = PlayerPrefs.GetFloat("greenColorCar11", bodyColor.g);
        blueColorCar11Prefs = PlayerPrefs.GetFloat("blueColorCar11", bodyColor.b);

        redColorCar11 = redColorCar11Prefs;
        greenColorCar11 = greenColorCar11Prefs;
        blueColorCar11 = blueColorCar11Prefs;

        // Save color values on scrollbars.
        redUIScrollbar.value = redColorCar11Prefs;
        greenUIScrollbar.value = greenColorCar11Prefs;
        blueUIScrollbar.value = blueColorCar11Prefs;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar11Prefs, greenColorCar11Prefs, blueColorCar11Prefs);
    }
    void Update()
    {
        // The channel fields are refreshed every frame because OnDisable saves these fields, not
        // the scrollbar values directly.
        redColorCar11 = redUIScrollbar.value;
        greenColorCar11 = greenUIScrollbar.value;
        blueColorCar11 = blueUIScrollbar.value;
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar11, greenColorCar11, blueColorCar11);
    }
    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar11", redColorCar11);
        PlayerPrefs.SetFloat("greenColorCar11", greenColorCar11);
        PlayerPrefs.SetFloat("blueColorCar11", blueColorCar11);
    }
}
