/*
 * Lets the player tint the car body with three scrollbars and keeps the choice under the
 * redColorCar52, greenColorCar52 and blueColorCar52 keys. OnEnable loads the keys into the bars
 * and the material, Update copies the bar values onto the material each frame, and OnDisable saves
 * them so CarColor_Car52_Game can read them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarColor_Car52 : MonoBehaviour {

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
    float redColorCar52;
    float greenColorCar52;
    float blueColorCar52;
    float redColorCar52Prefs;
    float greenColorCar52Prefs;
    float blueColorCar52Prefs;

    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //If there are no saved colors, set the colors to car's default color 
        redColorCar52Prefs = PlayerPrefs.GetFloat("redColorCar52", bodyColor.r);
        greenColorCar52Prefs = PlayerPrefs.GetFloat("greenColorCar52", bodyColor.g);
        blueColorCar52Prefs = PlayerPrefs.GetFloat("blueColorCar52", bodyColor.b);

        // Seeding these means that an OnDisable running before any Update saves the loaded color
        // rather than zeros.
        redColorCar52 = redColorCar52Prefs;
        greenColorCar52 = greenColorCar52Prefs;
        blueColorCar52 = blueColorCar52Prefs;

        // The bars start at the stored color. Update reads them back, so dragging red from 0.8 to
        // 0.3 makes the body's red 0.3 on the next frame.
        redUIScrollbar.value = redColorCar52Prefs;
        greenUIScrollbar.value = greenColorCar52Prefs;
        blueUIScrollbar.value = blueColorCar52Prefs;

        //Set car color from last session
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar52Prefs, greenColorCar52Prefs, blueColorCar52Prefs);
    }

    void Update()
    {
        redColorCar52= redUIScrollbar.value;
        greenColorCar52 = greenUIScrollbar.value;
        blueColorCar52 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar52, greenColorCar52, blueColorCar52);
    }

    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar52", redColorCar52);
        PlayerPrefs.SetFloat("greenColorCar52", greenColorCar52);
        PlayerPrefs.SetFloat("blueColorCar52", blueColorCar52);
    }


}
