/*
 * Lets the player tint one car body with three UI scrollbars and keeps the choice in PlayerPrefs.
 * On enable it loads the saved red, green and blue channels onto the scrollbars and the material,
 * falling back to the material's current color when nothing is saved. Each frame it copies the
 * scrollbars to the material. On disable it saves the channels under the keys
 * CarColorAventadorGame also reads.
 */
using UnityEngine;

public class CarColorAventador : MonoBehaviour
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
    /// <summary>
    /// Material color captured at enable time, used only as the fallback when a channel key has
    /// never been saved.
    /// </summary>
    Color bodyColor;
    // Float UI Color.
    float redColorAventador;
    float greenColorAventador;
    float blueColorAventador;
    // Float PlayerPrefs Color.
    float redColorAventadorPrefs;
    float greenColorAventadorPrefs;
    float blueColorAventadorPrefs;

    void OnEnable()
    {
        // Get Body Actual Color.
        bodyColor = carBody.GetComponent<Renderer>().material.color;
        // Find in scene the UI Scrollbars.
        redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
        greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
        blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

        // With no saved key and a body color of (0.2, 0.4, 0.6), the three channels and scrollbars
        // start at 0.2, 0.4 and 0.6.
        redColorAventadorPrefs = PlayerPrefs.GetFloat("redColorAventador", bodyColor.r);
        greenColorAventadorPrefs = PlayerPrefs.GetFloat("greenColorAventador", bodyColor.g);
        blueColorAventadorPrefs = PlayerPrefs.GetFloat("blueColorAventador", bodyColor.b);

        redColorAventador = redColorAventadorPrefs;
        greenColorAventador = greenColorAventadorPrefs;
        blueColorAventador = blueColorAventadorPrefs;

        // Save color values on scrollbars.
        redUIScrollbar.value = redColorAventadorPrefs;
        greenUIScrollbar.value = greenColorAventadorPrefs;
        blueUIScrollbar.value = blueColorAventadorPrefs;

        carBody.GetComponent<Renderer>().material.color = new Color(redColorAventadorPrefs, greenColorAventadorPrefs, blueColorAventadorPrefs);
    }
    void Update()
    {
        redColorAventador = redUIScrollbar.value;
        greenColorAventador = greenUIScrollbar.value;
        blueColorAventador = blueUIScrollbar.value;
        // While enabled, the scrollbars are the only source of the body color, and any other
        // change to the material color is overwritten on the next frame.
        carBody.GetComponent<Renderer>().material.color = new Color(redColorAventador, greenColorAventador, blueColorAventador);
    }
    void OnDisable()
    {
        PlayerPrefs.SetFloat("redColorAventador", redColorAventador);
        PlayerPrefs.SetFloat("greenColorAventador", greenColorAventador);
        PlayerPrefs.SetFloat("blueColorAventador", blueColorAventador);
    }
}
