/*
 * Drives a car body's color from three scrollbars and saves it across sessions. On enable, it
 * reads redColorFordGT, greenColorFordGT and blueColorFordGT from PlayerPrefs, using the current
 * material color for any missing key. It then sets the bars to match and paints the body. While
 * enabled, Update copies the bar values into the material each frame. On disable the last values
 * are saved, and CarColorFordGTGame later reads them to paint the car in play.
 */
using UnityEngine;

public class CarColorFordGT : MonoBehaviour {

    public GameObject containerColors;

    //r
    public GameObject redUIScrollbarGo;
    UIScrollBar redUIScrollbar;

    //g
    public GameObject greenUIScrollbarGo;
    UIScrollBar greenUIScrollbar;

    //b
    public GameObject blueUIScrollbarGo;
    UIScrollBar blueUIScrollbar;


    public GameObject carBody;


    public Color carColorInspector;

    /// <summary>
    /// Starting material color; only used as the fallback when loading PlayerPrefs.
    /// </summary>
    Color bodyColor;

    float redColorFordGT;      //For Each 3 Colors 
    float greenColorFordGT;
    float blueColorFordGT;

    float redColorFordGTPrefs; //For Prefs
    float greenColorFordGTPrefs;
    float blueColorFordGTPrefs;



    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();



        // For example, a saved red of 0.2 loads as 0.2; with nothing saved, the material's own red
        // is used instead.
        redColorFordGTPrefs = PlayerPrefs.GetFloat("redColorFordGT", bodyColor.r);
        greenColorFordGTPrefs = PlayerPrefs.GetFloat("greenColorFordGT", bodyColor.g);
        blueColorFordGTPrefs = PlayerPrefs.GetFloat("blueColorFordGT", bodyColor.b);

        // Copies the loaded values into the fields OnDisable saves, so an immediate disable stores
        // them unchanged.
        redColorFordGT = redColorFordGTPrefs;
        greenColorFordGT = greenColorFordGTPrefs;
        blueColorFordGT = blueColorFordGTPrefs;

        // Placing the bars first keeps the next Update from repainting with their old positions.
        redUIScrollbar.value = redColorFordGTPrefs;
        greenUIScrollbar.value = greenColorFordGTPrefs;
        blueUIScrollbar.value = blueColorFordGTPrefs;


        // Three-component Color gives alpha 1, so the material becomes fully opaque in color
        // alpha.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorFordGTPrefs, greenColorFordGTPrefs, blueColorFordGTPrefs);

    }

    void Update()
    {

        redColorFordGT = redUIScrollbar.value;
        greenColorFordGT = greenUIScrollbar.value;
        blueColorFordGT = blueUIScrollbar.value;

        // Runs every frame regardless of whether a bar moved, so the bars fully control the color
        // while enabled.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorFordGT, greenColorFordGT, blueColorFordGT);
    }

    void OnDisable()
    {



        // Writes the values from the last Update so the choice survives closing the picker.
        PlayerPrefs.SetFloat("redColorFordGT", redColorFordGT);
        PlayerPrefs.SetFloat("greenColorFordGT", greenColorFordGT);
        PlayerPrefs.SetFloat("blueColorFordGT", blueColorFordGT);



    }

}
