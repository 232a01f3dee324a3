/*
 * Lets the player tint the police car body with three scrollbars and keeps the choice under the
 * redColorCarPolice, greenColorCarPolice and blueColorCarPolice keys. OnEnable loads the keys into
 * the bars and the material, Update copies the bar values onto the material each frame, and
 * OnDisable saves them so CarColor_CarPoliceGame can read them.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class CarColor_CarPolice : MonoBehaviour {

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
    float redColorCarPolice;
    float greenColorCarPolice;
    float blueColorCarPolice;
    float redColorCarPolicePrefs;
    float greenColorCarPolicePrefs;
    float blueColorCarPolicePrefs;

    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //If there are no saved colors, set the colors to car's default color 
        redColorCarPolicePrefs = PlayerPrefs.GetFloat("redColorCarPolice", bodyColor.r);
        greenColorCarPolicePrefs = PlayerPrefs.GetFloat("greenColorCarPolice", bodyColor.g);
        blueColorCarPolicePrefs = PlayerPrefs.GetFloat("blueColorCarPolice", bodyColor.b);

        // Seeding these means that an OnDisable running before any Update saves the loaded color
        // rather than zeros.
        redColorCarPolice = redColorCarPolicePrefs;
        greenColorCarPolice = greenColorCarPolicePrefs;
        blueColorCarPolice = blueColorCarPolicePrefs;

        // The bars start at the stored color. Update reads them back, so dragging red from 0.8 to
        // 0.3 makes the body's red 0.3 on the next frame.
        redUIScrollbar.value = redColorCarPolicePrefs;
        greenUIScrollbar.value = greenColorCarPolicePrefs;
        blueUIScrollbar.value = blueColorCarPolicePrefs;

        //Set car color from last session
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCarPolicePrefs, greenColorCarPolicePrefs, blueColorCarPolicePrefs);
    }

    void Update()
    {
        redColorCarPolice= redUIScrollbar.value;
        greenColorCarPolice = greenUIScrollbar.value;
        blueColorCarPolice = blueUIScrollbar.value;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorCarPolice, greenColorCarPolice, blueColorCarPolice);
    }

    void OnDisable()
    {
        // The next OnEnable here reads these values back as the starting color.
        PlayerPrefs.SetFloat("redColorCarPolice", redColorCarPolice);
        PlayerPrefs.SetFloat("greenColorCarPolice", greenColorCarPolice);
        PlayerPrefs.SetFloat("blueColorCarPolice", blueColorCarPolice);
    }


}
