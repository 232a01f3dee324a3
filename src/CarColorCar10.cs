/*
 * Edits one car body's color with three UI scrollbars and keeps it in PlayerPrefs under the Car10
 * keys that CarColorCar10Game also reads. Enabling loads the saved channels onto the scrollbars
 * and the material, or the material's current color when none are saved. Each Update copies the
 * scrollbars to the material, and disabling writes the current channels back.
 */
using UnityEngine;

public class CarColorCar10 : MonoBehaviour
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
    float redColorCar10;
    float greenColorCar10;
    float blueColorCar10;
    // Float PlayerPrefs Color.
    float redColorCar10Prefs;
    float greenColorCar10Prefs;
    float blueColorCar10Prefs;

    void OnEnable()
    {
        // Get Body Actual Color.
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        // Find in scene the UI Scrollbars.
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        redColorCar10Prefs = PlayerPrefs.GetFloat("redColorCar10", bodyColor.r);
        greenColorCar10Prefs = PlayerPrefs.GetFloat("greenColorCar10", bodyColor.g);
        blueColorCar10Prefs = PlayerPrefs.GetFloat("blueColorCar10", bodyColor.b);

        // The live channels start at the loaded values so that disabling before any Update runs
        // saves the loaded color unchanged.
        redColorCar10 = redColorCar10Prefs;
        greenColorCar10 = greenColorCar10Prefs;
        blueColorCar10 = blueColorCar10Prefs;

        // Save color values on scrollbars.
        redUIScrollbar.value = redColorCar10Prefs;
        greenUIScrollbar.value = greenColorCar10Prefs;
        blueUIScrollbar.value = blueColorCar10Prefs;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar10Prefs, greenColorCar10Prefs, blueColorCar10Prefs);
    }
    void Update()
    {
        redColorCar10 = redUIScrollbar.value;
        greenColorCar10 = greenUIScrollbar.value;
        blueColorCar10 = blueUIScrollbar.value;
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar10, greenColorCar10, blueColorCar10);
    }
    void OnDisable()
    {
        // Saving happens only here, so a color picked while enabled is stored only once the
        // component or its object is disabled or destroyed.
        PlayerPrefs.SetFloat("redColorCar10", redColorCar10);
        PlayerPrefs.SetFloat("greenColorCar10", greenColorCar10);
        PlayerPrefs.SetFloat("blueColorCar10", blueColorCar10);
    }
}
