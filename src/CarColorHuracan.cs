/*
 * Lets the player set a car body's color with red, green and blue scrollbars, saving the choice in
 * PlayerPrefs. OnEnable looks up the bars, loads redColorHuracan, greenColorHuracan and
 * blueColorHuracan, or uses the material's color for missing keys, and sets both bars and body to
 * the loaded color. Update keeps painting the body from the bars every frame. OnDisable saves the
 * final values, which CarColorHuracanGame reads to paint the car in play.
 */
using UnityEngine;

public class CarColorHuracan : MonoBehaviour {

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
    /// Color read from the material on enable; its channels are the defaults when nothing has been
    /// saved.
    /// </summary>
    Color bodyColor;

    float redColorHuracan;      //For Each 3 Colors 
    float greenColorHuracan;
    float blueColorHuracan;

    float redColorHuracanPrefs; //For Prefs
    float greenColorHuracanPrefs;
    float blueColorHuracanPrefs;



    void OnEnable()
    {
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();



        // Each channel falls back on its own, so a partly saved color mixes saved and material
        // values.
        redColorHuracanPrefs = PlayerPrefs.GetFloat("redColorHuracan", bodyColor.r);
        greenColorHuracanPrefs = PlayerPrefs.GetFloat("greenColorHuracan", bodyColor.g);
        blueColorHuracanPrefs = PlayerPrefs.GetFloat("blueColorHuracan", bodyColor.b);

        // These fields are what OnDisable saves; seeding them keeps a disable before any Update
        // from storing zeros.
        redColorHuracan = redColorHuracanPrefs;
        greenColorHuracan = greenColorHuracanPrefs;
        blueColorHuracan = blueColorHuracanPrefs;

        // The bars must hold the loaded values before Update starts reading them back.
        redUIScrollbar.value = redColorHuracanPrefs;
        greenUIScrollbar.value = greenColorHuracanPrefs;
        blueUIScrollbar.value = blueColorHuracanPrefs;


        // Alpha is set to 1 by the three-argument Color constructor.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorHuracanPrefs, greenColorHuracanPrefs, blueColorHuracanPrefs);

    }

    void Update()
    {

        redColorHuracan = redUIScrollbar.value;
        greenColorHuracan = greenUIScrollbar.value;
        blueColorHuracan = blueUIScrollbar.value;

        // Repaints every frame, so other changes to this material color do not last while the
        // component is enabled.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorHuracan, greenColorHuracan, blueColorHuracan);
    }

    void OnDisable()
    {



        // Saves the last values Update read from the bars.
        PlayerPrefs.SetFloat("redColorHuracan", redColorHuracan);
        PlayerPrefs.SetFloat("greenColorHuracan", greenColorHuracan);
        PlayerPrefs.SetFloat("blueColorHuracan", blueColorHuracan);



    }
}
