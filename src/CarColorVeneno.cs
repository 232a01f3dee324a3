/*
 * Lets the player tint a car body with three scrollbars, one per RGB channel, and keeps the choice
 * in PlayerPrefs. OnEnable loads the saved channels and pushes them into both the scrollbars and
 * the material. Update copies the scrollbar values into the channel fields and repaints the body
 * every frame. OnDisable saves those fields under the keys that CarColorVenenoGame reads during
 * play.
 */
using UnityEngine;

public class CarColorVeneno : MonoBehaviour {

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

	float redColorVeneno ;
	float greenColorVeneno;
	float blueColorVeneno;
	float redColorVenenoPrefs ;
	float greenColorVenenoPrefs;
	float blueColorVenenoPrefs ;

	void OnEnable () {
		// This is read before anything repaints the body, so a car with no saved keys keeps its
		// material colour. For example, a material of (0.2, 0.5, 0.9) makes the three lookups
		// below return 0.2, 0.5 and 0.9.
		bodyColor = carBody.GetComponent<Renderer>().material.color;
		redUIScrollbar = redUIScrollbarGo.GetComponent<UIScrollBar>();
		greenUIScrollbar = greenUIScrollbarGo.GetComponent<UIScrollBar>();
		blueUIScrollbar = blueUIScrollbarGo.GetComponent<UIScrollBar>();

		redColorVenenoPrefs = PlayerPrefs.GetFloat ("redColorVeneno", bodyColor.r);
		greenColorVenenoPrefs = PlayerPrefs.GetFloat ("greenColorVeneno", bodyColor.g);
		blueColorVenenoPrefs = PlayerPrefs.GetFloat ("blueColorVeneno", bodyColor.b);

		// Seeds the live fields, so OnDisable saves the loaded colour even if no Update ran in
		// between.
		redColorVeneno = redColorVenenoPrefs;
		greenColorVeneno = greenColorVenenoPrefs;
		blueColorVeneno = blueColorVenenoPrefs;

		// These must be set before the first Update reads the scrollbars, or that frame would
		// replace the colour with whatever the bars held.
		redUIScrollbar.value = redColorVenenoPrefs;
		greenUIScrollbar.value = greenColorVenenoPrefs;
		blueUIScrollbar.value = blueColorVenenoPrefs;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorVenenoPrefs, greenColorVenenoPrefs, blueColorVenenoPrefs);
	}
	void Update () {
		
		redColorVeneno = redUIScrollbar.value;
		greenColorVeneno = greenUIScrollbar.value;
		blueColorVeneno = blueUIScrollbar.value;

		carBody.GetComponent<Renderer> ().material.color = new Color (redColorVeneno, greenColorVeneno, blueColorVeneno);

	}
	void OnDisable () {
		
		PlayerPrefs.SetFloat ("redColorVeneno", redColorVeneno);
		PlayerPrefs.SetFloat ("greenColorVeneno", greenColorVeneno);
		PlayerPrefs.SetFloat ("blueColorVeneno", blueColorVeneno);

	}
}
