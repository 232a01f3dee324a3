/*
 * Lets the player tint a car body with three scrollbars, one per RGB channel, and keeps the choice
 * in PlayerPrefs. OnEnable loads the saved channels and pushes them into both the scrollbars and
 * the material. Update copies the scrollbar values into the channel fields and repaints the body
 * every frame. OnDisable saves those fields under the keys that CarColorViperGame reads during
 * play.
 */
using UnityEngine;

public class CarColorViper : MonoBehaviour {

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

	float redColorViper ;
	float greenColorViper;
	float blueColorViper;
	float redColorViperPrefs ;
	float greenColorViperPrefs;
	float blueColorViperPrefs ;

	void OnEnable () {
		// This is read before anything repaints the body, so a car with no saved keys keeps its
		// material colour. For example, a material of (0.2, 0.5, 0.9) makes the three lookups
		// below return 0.2, 0.5 and 0.9.
		bodyColor = carBody.GetComponent<Renderer>().material.color;
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		redColorViperPrefs = PlayerPrefs.GetFloat ("redColorViper", bodyColor.r);
		greenColorViperPrefs = PlayerPrefs.GetFloat ("greenColorViper", bodyColor.g);
		blueColorViperPrefs = PlayerPrefs.GetFloat ("blueColorViper", bodyColor.b);

		// Seeds the live fields, so OnDisable saves the loaded colour even if no Update ran in
		// between.
		redColorViper = redColorViperPrefs;
		greenColorViper = greenColorViperPrefs;
		blueColorViper = blueColorViperPrefs;

		// These must be set before the first Update reads the scrollbars, or that frame would
		// replace the colour with whatever the bars held.
		redUIScrollbar.value = redColorViperPrefs;
		greenUIScrollbar.value = greenColorViperPrefs;
		blueUIScrollbar.value = blueColorViperPrefs;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorViperPrefs, greenColorViperPrefs, blueColorViperPrefs);
	}
	void Update () {
		
		redColorViper = redUIScrollbar.value;
		greenColorViper = greenUIScrollbar.value;
		blueColorViper = blueUIScrollbar.value;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorViper, greenColorViper, blueColorViper);

	}
	void OnDisable () {
		
		PlayerPrefs.SetFloat ("redColorViper", redColorViper);
		PlayerPrefs.SetFloat ("greenColorViper", greenColorViper);
		PlayerPrefs.SetFloat ("blueColorViper", blueColorViper);

	}
}
