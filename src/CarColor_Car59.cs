/*
 * Lets the player tint the car body with three scrollbars and keeps the choice under the
 * redColorCar59, greenColorCar59 and blueColorCar59 keys. OnEnable loads the keys into the bars
 * and the material, Update copies the bar values onto the material each frame, and OnDisable saves
 * them so CarColor_Car59_Game can read them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarColor_Car59 : MonoBehaviour {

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
    float redColorCar59;
    float greenColorCar59;
    float blueColorCar59;
    float redColorCar59Prefs;
    float greenColorCar59Prefs;
    float blueColorCar59Prefs;

    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //If there are no saved colors, set the colors to car's default color 
        redColorCar59Prefs = PlayerPrefs.GetFloat("redColorCar59", bodyColor.r);
        greenColorCar59Prefs = PlayerPrefs.GetFloat("greenColorCar59", bodyColor.g);
        blueColorCar59Prefs = PlayerPrefs.GetFloat("blueColorCar59", bodyColor.b);

        // Seeding these means that an OnDisable running before any Update saves the loaded color
        // rather than zeros.
        redColorCar59 = redColorCar59Prefs;
        greenColorCar59 = greenColorCar59Prefs;
        blueColorCar59 = blueColorCar59Prefs;

        // The bars start at the stored color. Update reads them back, so dragging red from 0.8 to
        // 0.3 makes the body's red 0.3 on the next frame.
        redUIScrollbar.value = redColorCar59Prefs;
        greenUIScrollbar.value = greenColorCar59Prefs;
        blueUIScrollbar.value = blueColorCar59Prefs;

        //Set car color from last session
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar59Prefs, greenColorCar59Prefs, blueColorCar59Prefs);
    }

    void Update()
    {
        redColorCar59= redUIScrollbar.value;
        greenColorCar59 = greenUIScrollbar.value;
        blueColorCar59 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar59, greenColorCar59, blueColorCar59);
    }

    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar59", redColorCar59);
        PlayerPrefs.SetFloat("greenColorCar59", greenColorCar59);
        PlayerPrefs.SetFloat("blueColorCar59", blueColorCar59);
    }


}
