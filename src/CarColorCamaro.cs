/*
 * Drives one car body's color from three UI scrollbars and persists it in PlayerPrefs under the
 * Camaro keys. OnEnable loads the saved channels, defaulting to the material's current color, and
 * sets both the scrollbars and the material. Update then copies the scrollbar values to the
 * material every frame. OnDisable stores the last values, which CarColorCamaroGame reads on its
 * own enable.
 */
using UnityEngine;

public class CarColorCamaro : MonoBehaviour
{
    public GameObject containerColors;
    // UI Scrollbars.
    public GameObject redUIScrollbarGo;
    UIScrollBar redUIScrollbar;
    public GameObject greenUIScrollbarGo;
    UIScrollBar greenUIScrollbar;
    public GameObject blueUIScrollbarGo;
    UIScrollBar blueUIScrollbar;
    // Body object to Change color.
    public GameObject carBody;
    // Alt Color.
    public Color carColorInspector;
    Color bodyColor;
    // Float UI Color.
    float redColorCamaro;
    float greenColorCamaro;
    float blueColorCamaro;
    // Float PlayerPrefs Color.
    float redColorCamaroPrefs;
    float greenColorCamaroPrefs;
    float blueColorCamaroPrefs;

    void OnEnable()
    {
        // Get Body Actual Color.
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        // Find in scene the UI Scrollbars.
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // GetFloat returns the fallback only when the key is absent, so the first visit shows the
        // material's own color and later visits show the saved one.
        redColorCamaroPrefs = PlayerPrefs.GetFloat("redColorCamaro", bodyColor.r);
        greenColorCamaroPrefs = PlayerPrefs.GetFloat("greenColorCamaro", bodyColor.g);
        blueColorCamaroPrefs = PlayerPrefs.GetFloat("blueColorCamaro", bodyColor.b);

        redColorCamaro = redColorCamaroPrefs;
        greenColorCamaro = greenColorCamaroPrefs;
        blueColorCamaro = blueColorCamaroPrefs;

        // Save color values on scrollbars.
        redUIScrollbar.value = redColorCamaroPrefs;
        greenUIScrollbar.value = greenColorCamaroPrefs;
        blueUIScrollbar.value = blueColorCamaroPrefs;

        // Applied here as well as in Update so the saved color is on the body before the first
        // Update runs.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCamaroPrefs, greenColorCamaroPrefs, blueColorCamaroPrefs);
    }
    void Update()
    {
        redColorCamaro = redUIScrollbar.value;
        greenColorCamaro = greenUIScrollbar.value;
        blueColorCamaro = blueUIScrollbar.value;
        carBody.GetComponent<Renderer>().material.color = new Color(redColorCamaro, greenColorCamaro, blueColorCamaro);
    }
    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorCamaro", redColorCamaro);
        PlayerPrefs.SetFloat("greenColorCamaro", greenColorCamaro);
        PlayerPrefs.SetFloat("blueColorCamaro", blueColorCamaro);
    }
}
