/*
 * Gives the player three scrollbars to recolor a car body and remembers the result in PlayerPrefs.
 * OnEnable loads the saved red, green and blue channels, or the material's own color if none are
 * saved. It moves the bars to those values and paints the body. Update then repaints from the bars
 * every frame. OnDisable stores the last values under redColorEnzo, greenColorEnzo and
 * blueColorEnzo, the keys CarColorEnzoGame reads in play.
 */
using UnityEngine;

public class CarColorEnzo : MonoBehaviour {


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
    /// Original material color, kept only to serve as the default for missing PlayerPrefs keys.
    /// </summary>
    Color bodyColor;

    float redColorEnzo;      //For Each 3 Colors 
    float greenColorEnzo;
    float blueColorEnzo;

    float redColorEnzoPrefs; //For Prefs
    float greenColorEnzoPrefs;
    float blueColorEnzoPrefs;



    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();



        // The default applies per key: if only redColorEnzo was saved, green and blue still come
        // from the material.
        redColorEnzoPrefs = PlayerPrefs.GetFloat("redColorEnzo", bodyColor.r);
        greenColorEnzoPrefs = PlayerPrefs.GetFloat("greenColorEnzo", bodyColor.g);
        blueColorEnzoPrefs = PlayerPrefs.GetFloat("blueColorEnzo", bodyColor.b);

        // Without this seeding, disabling before any Update would save zeros over the stored
        // color.
        redColorEnzo = redColorEnzoPrefs;
        greenColorEnzo = greenColorEnzoPrefs;
        blueColorEnzo = blueColorEnzoPrefs;

        // The bars must match the loaded color before Update, which reads them back as the source
        // of truth.
        redUIScrollbar.value = redColorEnzoPrefs;
        greenUIScrollbar.value = greenColorEnzoPrefs;
        blueUIScrollbar.value = blueColorEnzoPrefs;


        // Alpha becomes 1 here, whatever the original material alpha was.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorEnzoPrefs, greenColorEnzoPrefs, blueColorEnzoPrefs);

    }

    void Update()
    {

        redColorEnzo = redUIScrollbar.value;
        greenColorEnzo = greenUIScrollbar.value;
        blueColorEnzo = blueUIScrollbar.value;

        // Overwrites the material color each frame, so any other change to it is lost while this
        // component is enabled.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorEnzo, greenColorEnzo, blueColorEnzo);
    }

    void OnDisable()
    {



        // Persists the bar values from the most recent frame.
        PlayerPrefs.SetFloat("redColorEnzo", redColorEnzo);
        PlayerPrefs.SetFloat("greenColorEnzo", greenColorEnzo);
        PlayerPrefs.SetFloat("blueColorEnzo", blueColorEnzo);



    }

}
