/*
 * Lets the player tint a car body with three scrollbars, one per RGB channel, and keeps the choice
 * in PlayerPrefs. OnEnable loads the saved channels and pushes them into both the scrollbars and
 * the material. Update copies the scrollbar values into the channel fields and repaints the body
 * every frame. OnDisable saves those fields under the keys that CarColorRaceCar3Game reads during
 * play.
 */
using UnityEngine;

public class CarColorRaceCar3 : MonoBehaviour {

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

	float redColorRaceCar3 ;
	float greenColorRaceCar3;
	float blueColorRaceCar3;
	float redColorRaceCar3Prefs ;
	float greenColorRaceCar3Prefs;
	float blueColorRaceCar3Prefs ;

	void OnEnable () {
		// This is read before anything repaints the body, so a car with no saved keys keeps its
		// material colour. For example, a material of (0.2, 0.5, 0.9) makes the three lookups
		// below return 0.2, 0.5 and 0.9.
		bodyColor = carBody.GetComponent<Renderer>().material.color;
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		redColorRaceCar3Prefs = PlayerPrefs.GetFloat ("redColorRaceCar3", bodyColor.r);
		greenColorRaceCar3Prefs = PlayerPrefs.GetFloat ("greenColorRaceCar3", bodyColor.g);
		blueColorRaceCar3Prefs = PlayerPrefs.GetFloat ("blueColorRaceCar3", bodyColor.b);

		// Seeds the live fields, so OnDisable saves the loaded colour even if no Update ran in
		// between.
		redColorRaceCar3 = redColorRaceCar3Prefs;
		greenColorRaceCar3 = greenColorRaceCar3Prefs;
		blueColorRaceCar3 = blueColorRaceCar3Prefs;

		// These must be set before the first Update reads the scrollbars, or that frame would
		// replace the colour with whatever the bars held.
		redUIScrollbar.value = redColorRaceCar3Prefs;
		greenUIScrollbar.value = greenColorRaceCar3Prefs;
		blueUIScrollbar.value = blueColorRaceCar3Prefs;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorRaceCar3Prefs, greenColorRaceCar3Prefs, blueColorRaceCar3Prefs);
	}
	void Update () {
		
		redColorRaceCar3 = redUIScrollbar.value;
		greenColorRaceCar3 = greenUIScrollbar.value;
		blueColorRaceCar3 = blueUIScrollbar.value;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorRaceCar3, greenColorRaceCar3, blueColorRaceCar3);

	}
	void OnDisable () {
		
		PlayerPrefs.SetFloat ("redColorRaceCar3", redColorRaceCar3);
		PlayerPrefs.SetFloat ("greenColorRaceCar3", greenColorRaceCar3);
		PlayerPrefs.SetFloat ("blueColorRaceCar3", blueColorRaceCar3);

	}
}
