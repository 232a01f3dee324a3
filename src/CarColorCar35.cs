using UnityEngine;

/// <summary>
/// Colour menu for this car. It loads the saved tint into three sliders, repaints the body from
/// them every frame, and saves them when disabled. CarColorCar35Game reads the same keys, so the
/// key names must match in both files.
/// </summary>
public class CarColorCar35 : MonoBehaviour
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
    private float redColorCar35; //for store the complete value of each color
    private float greenColorCar35;
    private float blueColorCar35;

    /// <summary>
    /// These are read from PlayerPrefs on enable and only seed the sliders and the body.
    /// </summary>
    private float redColorCar35Prefs; //for store the selected value of each color
    private float greenColorCar35Prefs;
    private float blueColorCar35Prefs;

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
        redColorCar35Prefs = PlayerPrefs.GetFloat("redColorCar35", bodyColor.r);
        // If no key has been saved yet, the current material channel is used, so the first visit
        // keeps the car's own colour.
        greenColorCar35Prefs = PlayerPrefs.GetFloat("greenColorCar35", bodyColor.g);
        blueColorCar35Prefs = PlayerPrefs.GetFloat("blueColorCar35", bodyColor.b);


        //set complete colors for current prefs colors
        redColorCar35 = redColorCar35Prefs;
        // These are seeded here so that disabling before any Update still saves the loaded colour,
        // not zeros.
        greenColorCar35 = greenColorCar35Prefs;
        blueColorCar35 = blueColorCar35Prefs;

        //set the position of the red, green and blue scrollBars to prefs colors
        redUIScrollbar.value = redColorCar35Prefs;
        greenUIScrollbar.value = greenColorCar35Prefs;
        blueUIScrollbar.value = blueColorCar35Prefs;


        //for set the body color
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar35Prefs, greenColorCar35Prefs, blueColorCar35Prefs);

    }

    // Update is called once per frame
    void Update()
    {
        //for get the complete red,green and blue UIscrollbar from 0 to 1
        redColorCar35 = redUIScrollbar.value;
        // Slider values run from 0 to 1, which matches Unity Color channels. Alpha stays at the
        // Color default of 1.
        greenColorCar35 = greenUIScrollbar.value;
        blueColorCar35 = blueUIScrollbar.value;

        //for set the body color from UIScrollbars
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCar35, greenColorCar35, blueColorCar35);

    }


    /// <summary>
    /// Saving here means the choice persists whenever this component or its object is turned off.
    /// </summary>
    private void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCar35", redColorCar35);
        PlayerPrefs.SetFloat("greenColorCar35", greenColorCar35);
        PlayerPrefs.SetFloat("blueColorCar35", blueColorCar35);
    }
}
