/*
 * Lets the player tint the car body with three scrollbars and keeps the choice under the
 * redColorCar49, greenColorCar49 and blueColorCar49 keys. OnEnable loads the keys into the bars
 * and the material, Update copies the bar values onto the material each frame, and OnDisable saves
 * them so CarColor_Car49_Game can read them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarColor_Car49 : MonoBehaviour {

    public GameObject containerColors;
    public GameObject redUIScrollbarGo;
    UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    UIScrollBar greenUIScrollbar;
    public GameObject blueUIScrollbarGo;
    UIScrollBar blueUIScrollbar;

    public GameObject carBody;
    public Color carColorInspector;
    /// <summary>
    /// Used only as the fallback when a key has never been saved.
    /// </summary>
    Color bodyColor;
    float redColorCar49;
    float greenColorCar49;
    float blueColorCar49;
    float redColorCar49Prefs;
    float greenColorCar49Prefs;
    float blueColorCar49Prefs;

    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //If there are no saved colors, set the colors to car's default color 
        redColorCar49Prefs = PlayerPrefs.GetFloat("redColorCar49", bodyColor.r);
        greenColorCar49Prefs = PlayerPrefs.GetFloat("greenColorCar49", bodyColor.g);
        blueColorCar49Prefs = PlayerPrefs.GetFloat("blueColorCar49", bodyColor.b);

        // Seeding these means that an OnDisable running before any Update saves the loaded color
        // rather than zeros.
        redColorCar49 = redColorCar49Prefs;
        greenColorCar49 = greenColorCar49Prefs;
        blueColorCar49 = blueColorCar49Prefs;

        // The bars start at the stored color. Update reads them back, so dragging red from 0.8 to
        // 0.3 makes the body's red 0.3 on the next frame.
        redUIScrollbar.value = redColorCar49Prefs;
        greenUIScrollbar.value = greenColorCar49Prefs;
        blueUIScrollbar.value = blueColorCar49Prefs;

        //Set car color from last session
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar49Prefs, greenColorCar49Prefs, blueColorCar49Prefs);
    }

    void Update()
    {
        redColorCar49= redUIScrollbar.value;
        greenColorCar49 = greenUIScrollbar.value;
        blueColorCar49 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar49, greenColorCar49, blueColorCar49);
    }

    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar49", redColorCar49);
        PlayerPrefs.SetFloat("greenColorCar49", greenColorCar49);
        PlayerPrefs.SetFloat("blueColorCar49", blueColorCar49);
    }


}
