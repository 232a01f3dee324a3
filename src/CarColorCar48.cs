using UnityEngine;

/// <summary>
/// Colour menu for this car. It loads the saved tint into three sliders, repaints the body from
/// them every frame, and saves them when disabled. CarColorCar48Game reads the same keys, so the
/// key names must match in both files.
/// </summary>
public class CarColorCar48 : MonoBehaviour
{

    //GameObject for the Color screen, for enable and disable the contents (texts and UIScrollbar for color)
    public GameObject containerColors;

    //GameObject for the red,green and blue UIScrollbar
    public GameObject redUIScrollbarGo;
    private UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    private UIScrollBar greenUIScrollbar;

    public GameObject blueUIScrollbarGo;
    private UIScrollBar blueUIScrollbar;

    //for get the body/rim
    public GameObject carBody;

    //for assign inspector values colors
    public Color carColorInspector;

    //store the body's color   
    private Color bodyColor;

    /// <summary>
    /// These hold the live slider values. OnDisable saves these, not the Prefs fields.
    /// </summary>
    private float redColorCar48; //for store the complete value of each color
    private float greenColorCar48;
    private float blueColorCar48;

    /// <summary>
    /// These are read from PlayerPrefs on enable and only seed the sliders and the body.
    /// </summary>
    private float redColorCar48Prefs; //for store the selected value of each color
    private float greenColorCar48Prefs;
    private float blueColorCar48Prefs;

    // OnEnable is called when the object becomes enabled
    void OnEnable()
    {
        //for get the material color
        bodyColor = carBody.GetComponent<Renderer>().material.color;

        //for get the UIScrollBar value
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        //for get the prefs red, green and blue color, set the values to current material color
        redColorCar48Prefs = PlayerPrefs.GetFloat("redColorCar48", bodyColor.r);
        // If no key has been saved yet, the current material channel is used, so the first visit
        // keeps the car's own colour.
        greenColorCar48Prefs = PlayerPrefs.GetFloat("greenColorCar48", bodyColor.g);
        blueColorCar48Prefs = PlayerPrefs.GetFloat("blueColorCar48", bodyColor.b);


        //set complete colors for current prefs colors
        redColorCar48 = redColorCar48Prefs;
        // These are seeded here so that disabling before any Update still saves the loaded colour,
        // not zeros.
        greenColorCar48 = greenColorCar48Prefs;
        blueColorCar48 = blueColorCar48Prefs;

        //set the position of the red, green and blue scrollBars to prefs colors
        redUIScrollbar.value = redColorCar48Prefs;
        greenUIScrollbar.value = greenColorCar48Prefs;
        blueUIScrollbar.value = blueColorCar48Prefs;


        //for set the body color
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar48Prefs, greenColorCar48Prefs, blueColorCar48Prefs);

    }

    // Update is called once per frame
    void Update()
    {
        //for get the complete red,green and blue UIscrollbar from 0 to 1
        redColorCar48 = redUIScrollbar.value;
        // Slider values run from 0 to 1, which matches Unity Color channels. Alpha stays at the
        // Color default of 1.
        greenColorCar48 = greenUIScrollbar.value;
        blueColorCar48 = blueUIScrollbar.value;

        //for set the body color from UIScrollbars
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar48, greenColorCar48, blueColorCar48);

    }


    /// <summary>
    /// Saving here means the choice persists whenever this component or its object is turned off.
    /// </summary>
    private void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar48", redColorCar48);
        PlayerPrefs.SetFloat("greenColorCar48", greenColorCar48);
        PlayerPrefs.SetFloat("blueColorCar48", blueColorCar48);
    }
}
