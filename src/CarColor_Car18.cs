/*
 * Lets the player tint the car body with three scrollbars and keeps the choice under the
 * redColorCar18, greenColorCar18 and blueColorCar18 keys. OnEnable loads the keys into the bars
 * and the material, Update copies the bar values onto the material each frame, and OnDisable saves
 * them so CarColor_Car18_Game can read them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarColor_Car18 : MonoBehaviour {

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
    float redColorCar18;
    float greenColorCar18;
    float blueColorCar18;
    float redColorCar18Prefs;
    float greenColorCar18Prefs;
    float blueColorCar18Prefs;

    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //If there are no saved colors, set the colors to car's default color 
        redColorCar18Prefs = PlayerPrefs.GetFloat("redColorCar18", bodyColor.r);
        greenColorCar18Prefs = PlayerPrefs.GetFloat("greenColorCar18", bodyColor.g);
        blueColorCar18Prefs = PlayerPrefs.GetFloat("blueColorCar18", bodyColor.b);

        // Seeding these means that an OnDisable running before any Update saves the loaded color
        // rather than zeros.
        redColorCar18 = redColorCar18Prefs;
        greenColorCar18 = greenColorCar18Prefs;
        blueColorCar18 = blueColorCar18Prefs;

        // The bars start at the stored color. Update reads them back, so dragging red from 0.8 to
        // 0.3 makes the body's red 0.3 on the next frame.
        redUIScrollbar.value = redColorCar18Prefs;
        greenUIScrollbar.value = greenColorCar18Prefs;
        blueUIScrollbar.value = blueColorCar18Prefs;

        //Set car color from last session
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar18Prefs, greenColorCar18Prefs, blueColorCar18Prefs);
    }

    void Update()
    {
        redColorCar18= redUIScrollbar.value;
        greenColorCar18 = greenUIScrollbar.value;
        blueColorCar18 = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar18, greenColorCar18, blueColorCar18);
    }

    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar18", redColorCar18);
        PlayerPrefs.SetFloat("greenColorCar18", greenColorCar18);
        PlayerPrefs.SetFloat("blueColorCar18", blueColorCar18);
    }


}
