/*
 * Lets the player tint a car body with three scrollbars, one per RGB channel, and keeps the choice
 * in PlayerPrefs. OnEnable loads the saved channels and pushes them into both the scrollbars and
 * the material. Update copies the scrollbar values into the channel fields and repaints the body
 * every frame. OnDisable saves those fields under the keys that CarColorVeyronGame reads during
 * play.
 */
using UnityEngine;

public class CarColorVeyron : MonoBehaviour {

	public GameObject containerColors;
	public GameObject redUIScrollbarGo;
	UIScrollBar redUIScrollbar;
	public GameObject greenUIScrollbarGo;
	UIScrollBar greenUIScrollbar;
	public GameObject blueUIScrollbarGo;
	UIScrollBar blueUIScrollbar;
	public GameObject carBody;
	public Color carColorInspector;
	Color bodyColor;

	float redColorVeyron ;
	float greenColorVeyron;
	float blueColorVeyron;
	float redColorVeyronPrefs ;
	float greenColorVeyronPrefs;
	float blueColorVeyronPrefs ;

	void OnEnable () {
		// This is read before anything repaints the body, so a car with no saved keys keeps its
		// material colour. For example, a material of (0.2, 0.5, 0.9) makes the three lookups
		// below return 0.2, 0.5 and 0.9.
		bodyColor = carBody.GetComponent<Renderer>().material.color;
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		redColorVeyronPrefs = PlayerPrefs.GetFloat ("redColorVeyron", bodyColor.r);
		greenColorVeyronPrefs = PlayerPrefs.GetFloat ("greenColorVeyron", bodyColor.g);
		blueColorVeyronPrefs = PlayerPrefs.GetFloat ("blueColorVeyron", bodyColor.b);

		// Seeds the live fields, so OnDisable saves the loaded colour even if no Update ran in
		// between.
		redColorVeyron = redColorVeyronPrefs;
		greenColorVeyron = greenColorVeyronPrefs;
		blueColorVeyron = blueColorVeyronPrefs;

		// These must be set before the first Update reads the scrollbars, or that frame would
		// replace the colour with whatever the bars held.
		redUIScrollbar.value = redColorVeyronPrefs;
		greenUIScrollbar.value = greenColorVeyronPrefs;
		blueUIScrollbar.value = blueColorVeyronPrefs;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorVeyronPrefs, greenColorVeyronPrefs, blueColorVeyronPrefs);
	}
	void Update () {
		
		redColorVeyron = redUIScrollbar.value;
		greenColorVeyron = greenUIScrollbar.value;
		blueColorVeyron = blueUIScrollbar.value;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorVeyron, greenColorVeyron, blueColorVeyron);

	}
	void OnDisable () {
		
		PlayerPrefs.SetFloat ("redColorVeyron", redColorVeyron);
		PlayerPrefs.SetFloat ("greenColorVeyron", greenColorVeyron);
		PlayerPrefs.SetFloat ("blueColorVeyron", blueColorVeyron);

	}
}
