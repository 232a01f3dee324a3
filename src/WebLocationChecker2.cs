/*
 * Declares four int-returning functions imported from the WebGL page's JavaScript plugin, plus an
 * inspector array of GameObjects.
 */
using UnityEngine;
using System.Runtime.InteropServices;
public class WebLocationChecker2 : MonoBehaviour {

	public GameObject[] waitObjects;

	[DllImport("__Internal")]
	private static extern int CheckParentLocation();

	[DllImport("__Internal")]
	private static extern int CheckHostServer();

	[DllImport("__Internal")]
	private static extern int CheckIfLocalhost();

	[DllImport("__Internal")]
	private static extern int FileLocationProtocol();

}
