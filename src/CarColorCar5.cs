using UnityEngine;

/// <summary>
/// Colour menu for this car. It loads the saved tint into three sliders, repaints the body from
/// them every frame, and saves them when disabled. CarColorCar5Game reads the same keys, so the key
/// names must match in both files.
/// </summary>
public class CarColorCar5 : MonoBehaviour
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
    private float redColorCar5; //for store the complete value of each color
    private float greenColorCar5;
    private float blueColorCar5;

    /// <summary>
    /// These are read from PlayerPrefs on enable and only seed the sliders and the body.
    /// </summary>
    private float redColorCar5Prefs; //for store the selected value of each color
    private float greenColorCar5Prefs;
    private float blueColorCar5Prefs;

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
        redColorCar5Prefs = PlayerPrefs.GetFloat("redColorCar5", bodyColor.r);
        // If no key has been saved yet, the current material channel is used, so the first visit
        // keeps the car's own colour.
        greenColorCar5Prefs = PlayerPrefs.GetFloat("greenColorCar5", bodyColor.g);
        blueColorCar5Prefs = PlayerPrefs.GetFloat("blueColorCar5", bodyColor.b);


        //set complete colors for current prefs colors
        redColorCar5 = redColorCar5Prefs;
        // These are seeded here so that disabling before any Update still saves the loaded colour,
        // not zeros.
        greenColorCar5 = greenColorCar5Prefs;
        blueColorCar5 = blueColorCar5Prefs;

        //set the position of the red, green and blue scrollBars to prefs colors
        redUIScrollbar.value = redColorCar5Prefs;
        greenUIScrollbar.value = greenColorCar5Prefs;
        blueUIScrollbar.value = blueColorCar5Prefs;


        //for set the body color
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar5Prefs, greenColorCar5Prefs, blueColorCar5Prefs);

    }

    // Update is called once per frame
    void Update()
    {
        //for get the complete red,green and blue UIscrollbar from 0 to 1
        redColorCar5 = redUIScrollbar.value;
        // Slider values run from 0 to 1, which matches Unity Color channels. Alpha stays at the
        // Color default of 1.
        greenColorCar5 = greenUIScrollbar.value;
        blueColorCar5 = blueUIScrollbar.value;

        //for set the body color from UIScrollbars
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar5, greenColorCar5, blueColorCar5);

    }


    /// <summary>
    /// Saving here means the choice persists whenever this component or its object is turned off.
    /// </summary>
    private void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar5", redColorCar5);
        PlayerPrefs.SetFloat("greenColorCar5", greenColorCar5);
        PlayerPrefs.SetFloat("blueColorCar5", blueColorCar5);
    }
}
