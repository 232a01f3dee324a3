/*
 * Binds three scrollbars to a car body's red, green and blue and keeps the result in PlayerPrefs.
 * When enabled, it loads redColorPagani, greenColorPagani and blueColorPagani, using the
 * material's color for missing keys. It sets the bars to those values and paints the body. Update
 * then repaints from the bars each frame. When disabled, it saves the last values, which
 * CarColorPaganiGame reads to paint the car in play.
 */
using UnityEngine;

public class CarColorPagani : MonoBehaviour {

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
    /// Material color at enable time; supplies the defaults for keys that were never saved.
    /// </summary>
    Color bodyColor;

    float redColorPagani;      //For Each 3 Colors 
    float greenColorPagani;
    float blueColorPagani;

    float redColorPaganiPrefs; //For Prefs
    float greenColorPaganiPrefs;
    float blueColorPaganiPrefs;



    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();



        // Defaults apply per key, so a missing blue alone comes from the material while red and
        // green use saved values.
        redColorPaganiPrefs = PlayerPrefs.GetFloat("redColorPagani", bodyColor.r);
        greenColorPaganiPrefs = PlayerPrefs.GetFloat("greenColorPagani", bodyColor.g);
        blueColorPaganiPrefs = PlayerPrefs.GetFloat("blueColorPagani", bodyColor.b);

        // Seeded so that OnDisable saves the loaded color if no Update has run.
        redColorPagani = redColorPaganiPrefs;
        greenColorPagani = greenColorPaganiPrefs;
        blueColorPagani = blueColorPaganiPrefs;

        // The bars must match before Update, which treats them as the current color.
        redUIScrollbar.value = redColorPaganiPrefs;
        greenUIScrollbar.value = greenColorPaganiPrefs;
        blueUIScrollbar.value = blueColorPaganiPrefs;


        // Alpha is set to 1 by the three-argument Color.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorPaganiPrefs, greenColorPaganiPrefs, blueColorPaganiPrefs);

    }

    void Update()
    {

        redColorPagani = redUIScrollbar.value;
        greenColorPagani = greenUIScrollbar.value;
        blueColorPagani = blueUIScrollbar.value;

        // Replaces the material color every frame, so changes made elsewhere do not persist while
        // this is enabled.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorPagani, greenColorPagani, blueColorPagani);
    }

    void OnDisable()
    {



        // Stores the values from the last frame so the choice carries over.
        PlayerPrefs.SetFloat("redColorPagani", redColorPagani);
        PlayerPrefs.SetFloat("greenColorPagani", greenColorPagani);
        PlayerPrefs.SetFloat("blueColorPagani", blueColorPagani);



    }

}
