/*
 * Lets the player tint the car body with three scrollbars and keeps the choice under the
 * redColorCar30, greenColorCar30 and blueColorCar30 keys. OnEnable loads the keys into the bars
 * and the material, Update copies the bar values onto the material each frame, and OnDisable saves
 * them so CarColor_Car30_Game can read them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarColor_Car30 : MonoBehaviour {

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
    float redColorCar30;
    float greenColorCar30;
    float blueColorCar30;
    float redColorCar30Prefs;
    float greenColorCar30Prefs;
    float blueColorCar30Prefs;

    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //If there are no saved colors, set the colors to car's default color 
        redColorCar30Prefs = PlayerPrefs.GetFloat("redColorCar30", bodyColor.r);
        greenColorCar30Prefs = PlayerPrefs.GetFloat("greenColorCar30", bodyColor.g);
        blueColorCar30Prefs = PlayerPrefs.GetFloat("blueColorCar30", bodyColor.b);

        // Seeding these means that an OnDisable running before any Update saves the loaded color
        // rather than zeros.
        redColorCar30 = redColorCar30Prefs;
        greenColorCar30 = greenColorCar30Prefs;
        blueColorCar30 = blueColorCar30Prefs;

        // The bars start at the stored color. Update reads them back, so dragging red from 0.8 to
        // 0.3 makes the body's red 0.3 on the next frame.
        redUIScrollbar.value = redColorCar30Prefs;
        greenUIScrollbar.value = greenColorCar30Prefs;
        blueUIScrollbar.value = blueColorCar30Prefs;

        //Set car color from last session
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar30Prefs, greenColorCar30Prefs, blueColorCar30Prefs);
    }

    void Update()
    {
        redColorCar30= redUIScrollbar.value;
        greenColorCar30 = greenUIScrollbar.value;
        blueColorCar30 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar30, greenColorCar30, blueColorCar30);
    }

    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar30", redColorCar30);
        PlayerPrefs.SetFloat("greenColorCar30", greenColorCar30);
        PlayerPrefs.SetFloat("blueColorCar30", blueColorCar30);
    }


}
