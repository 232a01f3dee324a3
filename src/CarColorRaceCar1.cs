/*
 * Lets the player tint a car body with three scrollbars, one per RGB channel, and keeps the choice
 * in PlayerPrefs. OnEnable loads the saved channels and pushes them into both the scrollbars and
 * the material. Update copies the scrollbar values into the channel fields and repaints the body
 * every frame. OnDisable saves those fields under the keys that CarColorRaceCar1Game reads during
 * play.
 */
using UnityEngine;

public class CarColorRaceCar1 : MonoBehaviour {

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

	float redColorRaceCar1 ;
	float greenColorRaceCar1;
	float blueColorRaceCar1;
	float redColorRaceCar1Prefs ;
	float greenColorRaceCar1Prefs;
	float blueColorRaceCar1Prefs ;

	void OnEnable () {
		// This is read before anything repaints the body, so a car with no saved keys keeps its
		// material colour. For example, a material of (0.2, 0.5, 0.9) makes the three lookups
		// below return 0.2, 0.5 and 0.9.
		bodyColor = carBody.GetComponent<Renderer>().material.color;
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		redColorRaceCar1Prefs = PlayerPrefs.GetFloat ("redColorRaceCar1", bodyColor.r);
		greenColorRaceCar1Prefs = PlayerPrefs.GetFloat ("greenColorRaceCar1", bodyColor.g);
		blueColorRaceCar1Prefs = PlayerPrefs.GetFloat ("blueColorRaceCar1", bodyColor.b);

		// Seeds the live fields, so OnDisable saves the loaded colour even if no Update ran in
		// between.
		redColorRaceCar1 = redColorRaceCar1Prefs;
		greenColorRaceCar1 = greenColorRaceCar1Prefs;
		blueColorRaceCar1 = blueColorRaceCar1Prefs;

		// These must be set before the first Update reads the scrollbars, or that frame would
		// replace the colour with whatever the bars held.
		redUIScrollbar.value = redColorRaceCar1Prefs;
		greenUIScrollbar.value = greenColorRaceCar1Prefs;
		blueUIScrollbar.value = blueColorRaceCar1Prefs;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorRaceCar1Prefs, greenColorRaceCar1Prefs, blueColorRaceCar1Prefs);
	}
	void Update () {
		
		redColorRaceCar1 = redUIScrollbar.value;
		greenColorRaceCar1 = greenUIScrollbar.value;
		blueColorRaceCar1 = blueUIScrollbar.value;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorRaceCar1, greenColorRaceCar1, blueColorRaceCar1);

	}
	void OnDisable () {
		
		PlayerPrefs.SetFloat ("redColorRaceCar1", redColorRaceCar1);
		PlayerPrefs.SetFloat ("greenColorRaceCar1", greenColorRaceCar1);
		PlayerPrefs.SetFloat ("blueColorRaceCar1", blueColorRaceCar1);

	}
}
