/*
 * Lets the player tint a car body with three scrollbars, one per RGB channel, and keeps the choice
 * in PlayerPrefs. OnEnable loads the saved channels and pushes them into both the scrollbars and
 * the material. Update copies the scrollbar values into the channel fields and repaints the body
 * every frame. OnDisable saves those fields under the keys that CarColorRaceCar2Game reads during
 * play.
 */
using UnityEngine;

public class CarColorRaceCar2 : MonoBehaviour {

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

	float redColorRaceCar2 ;
	float greenColorRaceCar2;
	float blueColorRaceCar2;
	float redColorRaceCar2Prefs ;
	float greenColorRaceCar2Prefs;
	float blueColorRaceCar2Prefs ;

	void OnEnable () {
		// This is read before anything repaints the body, so a car with no saved keys keeps its
		// material colour. For example, a material of (0.2, 0.5, 0.9) makes the three lookups
		// below return 0.2, 0.5 and 0.9.
		bodyColor = carBody.GetComponent<Renderer>().material.color;
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		redColorRaceCar2Prefs = PlayerPrefs.GetFloat ("redColorRaceCar2", bodyColor.r);
		greenColorRaceCar2Prefs = PlayerPrefs.GetFloat ("greenColorRaceCar2", bodyColor.g);
		blueColorRaceCar2Prefs = PlayerPrefs.GetFloat ("blueColorRaceCar2", bodyColor.b);

		// Seeds the live fields, so OnDisable saves the loaded colour even if no Update ran in
		// between.
		redColorRaceCar2 = redColorRaceCar2Prefs;
		greenColorRaceCar2 = greenColorRaceCar2Prefs;
		blueColorRaceCar2 = blueColorRaceCar2Prefs;

		// These must be set before the first Update reads the scrollbars, or that frame would
		// replace the colour with whatever the bars held.
		redUIScrollbar.value = redColorRaceCar2Prefs;
		greenUIScrollbar.value = greenColorRaceCar2Prefs;
		blueUIScrollbar.value = blueColorRaceCar2Prefs;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorRaceCar2Prefs, greenColorRaceCar2Prefs, blueColorRaceCar2Prefs);
	}
	void Update () {
		
		redColorRaceCar2 = redUIScrollbar.value;
		greenColorRaceCar2 = greenUIScrollbar.value;
		blueColorRaceCar2 = blueUIScrollbar.value;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorRaceCar2, greenColorRaceCar2, blueColorRaceCar2);

	}
	void OnDisable () {
		
		PlayerPrefs.SetFloat ("redColorRaceCar2", redColorRaceCar2);
		PlayerPrefs.SetFloat ("greenColorRaceCar2", greenColorRaceCar2);
		PlayerPrefs.SetFloat ("blueColorRaceCar2", blueColorRaceCar2);

	}
}
