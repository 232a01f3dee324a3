/*
 * Drives a showroom menu built with NGUI and Unity UI. It restores the saved car, map and LUT
 * choices from PlayerPrefs, shows one car model with its paint script and a fading color panel,
 * and re-centers the matching scroll-view item after a short delay. It also loads the chosen map
 * scene through Addressables while showing download progress, toggles an options panel with the O
 * key and opens web pages through a native function. The field selectedCarPref is the shared state
 * that ties the cars array, the color scripts, the car label and scrollViewItems together. Map and
 * LUT choices are written to PlayerPrefs when picked, but the car index is only written in
 * OnDisable.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;

public class NGUI_Methods_Showroom : MonoBehaviour
{
	//open webpage
	[System.Runtime.InteropServices.DllImport("__Internal")]
	private static extern void openWindow(string url);
	//open webpage

	private void OnDisable()
	{
		// The car index is persisted only here, so a choice made in this menu is saved when the
		// component is disabled or destroyed, including when a scene change unloads it. Map and
		// LUT choices are instead written the moment they are picked.
		PlayerPrefs.SetInt ("selectedCarPref", selectedCarPref);
	}

	/// <summary>
	/// Receives the "Loading: N%" text while LoadScene_SinglePlayer waits for the map dependencies
	/// to download.
	/// </summary>
	public UnityEngine.UI.Text loadingText1;


	//MCM
	public string MCM_Scene1GameAddress;
	/// <summary>
	/// Address keys passed straight to Addressables; map preference 2 uses this one and map
	/// preference 3 uses the next.
	/// </summary>
	public string MCM_Scene2GameAddress;
	public string MCM_Scene3GameAddress;
	//



	//LUT Scroll
	public UICenterOnClick[] scrollViewItems;

	/// <summary>
	/// Indexed by selectedCarPref, so it needs an entry for every index from 0 to 33 that
	/// Select_Car0…Select_Car33 can set. HideOthers also walks every element, so an empty slot
	/// would throw.
	/// </summary>
	public GameObject[] cars;

	/// <summary>
	/// LUT scroll items are indexed by selectedLUTPref, which the Select_LUT_* methods set to
	/// values from 0 to 35.
	/// </summary>
	public UICenterOnClick[] scrollViewItemsLUT;

	/// <summary>
	/// Read from PlayerPrefs in Start and written back immediately by each Select_LUT_* call
	/// through SelectedLUTPrefVoid.
	/// </summary>
	private int selectedLUTPref = 0;

	public UILabel carNameLabel;
	public UILabel mapNameLabel;
	/// <summary>
	/// Faded out instantly whenever all paint scripts are disabled, and faded in over 0.2 s when a
	/// car that has a paint script is chosen. Only DisableCarColorScripts checks it for null.
	/// </summary>
	public GameObject containerColors;

	/// <summary>
	/// RandomColor writes random values into these three scrollbars. It does not touch the scripts
	/// directly.
	/// </summary>
	public UIScrollBar redUIScrollbar;
	public UIScrollBar greenUIScrollbar;
	public UIScrollBar blueUIScrollbar;
	public UIScrollBar carSelectScrollBar;

	/// <summary>
	/// Index of the displayed car, from 0 to 33. It decides which cars entry is active, which paint
	/// script is enabled and which scroll item gets clicked.
	/// </summary>
	private int selectedCarPref = 0;

	/// <summary>
	/// Valid map values are 1 to 3. A missing key reads as 1, and any other stored value leaves the
	/// label unchanged and loads no scene.
	/// </summary>
	private int selectedMapPref = 0;
	//LUT Scroll

	public GameObject firstSelectMenu;
	public GameObject sceneSelect;
	public GameObject gameOptions;
	/// <summary>
	/// Update reads this widget's alpha to decide whether the O key shows or hides the options
	/// panel.
	/// </summary>
	public UIWidget gameOptionsWidget;
	public GameObject MGLogoButton;
	public GameObject containerPaintTween;


	//Car Color Scripts
	public CarColorAventador carColorAventador;
	public CarColorRaceCar2 carColorRaceCar2;
	public CarColorCamaro carColorCamaro;
	public CarColor_Car_4 carColor_Car_4;
	public CarColorCar5 carColorCar5;
	public CarColor_Car_6 carColor_Car_6;
	public CarColor_Car_8 carColor_Car_8;
	public CarColorCar10 carColorCar10;
	public CarColorCar11 carColorCar11;
	public CarColor_Car_13 carColor_Car_13;
	public CarColorFordGT carColorFordGT;
	public CarColorRaceCar3 carColorRaceCar3;
	public CarColorPagani carColorPagani;
	public CarColorHuracan carColorHuracan;
	public CarColorCar26 carColorCar26;
	public CarColorLaFerrari carColorLaFerrari;
	public CarColorVeyron carColorVeyron;
	public CarColorCar35 carColorCar35;
	public CarColorCar38 carColorCar38;
	public CarColorCar40 carColorCar40;
	public CarColorEnzo carColorEnzo;
	public CarColorVeneno carColorVeneno;
	public CarColorViper carColorViper;
	public CarColorCar48 carColorCar48;
	public CarColorRaceCar1 carColorRaceCar1;
	public CarColor_Car_53 carColor_Car_53;
	public CarColorClassicCar2 carColorClassicCar2;
	public CarColor_Car18 carColor_Car18;
	public CarColor_Car30 carColor_Car30;
	public CarColor_Car49 carColor_Car49;
	public CarColor_Car52 carColor_Car52;
	public CarColor_Car59 carColor_Car59;
	public CarColor_CarPolice carColor_CarPolice;
	//Car Color Scripts


	//Color Adjuster
	public float ScrollBarMinVal = .2f;
	/// <summary>
	/// RandomColor draws each channel from this range. With the defaults it picks values between
	/// 0.2 and 0.8, so it never lands on a fully dark or fully saturated extreme.
	/// </summary>
	public float ScrollBarMaxVal = .8f;

	/// <summary>
	/// Restores the saved state in this order: map label, then car selection through the matching
	/// Select_CarN, then display and paint script, then the delayed scroll-item click.
	/// </summary>
	private void Start ()
	{
		// The query only starts here. It completes later through its callback, so Start carries on
		// without waiting for it.
		GetAssetDownloadSize("01 Blockbuster 1"); //refresh file availability

		// A missing key gives car 0. A value outside 0 to 33 falls through to the last else of the
		// chain below.
		selectedCarPref = PlayerPrefs.GetInt ("selectedCarPref", 0);

		selectedLUTPref = PlayerPrefs.GetInt ("selectedLUTPref", 0);

		// The default is 1, not 0, because map values are numbered from 1.
		selectedMapPref = PlayerPrefs.GetInt ("selectedMapPref", 1);



		//MCM Map Label Name on Start
		if (selectedMapPref == 1 ) {
			// Only values 1, 2 and 3 change the label. Any other saved value keeps whatever text
			// the label was set to in the scene.
			mapNameLabel.text = "Map 1";

		} else {
			if (selectedMapPref == 2) {
				mapNameLabel.text = "Map 2";

			} else {
				if (selectedMapPref == 3) {
					mapNameLabel.text = "Map 3";

				}
			}
		}
		//MCM Map Label Name on Start



		if (selectedCarPref == 0) {
			// Each branch sets the label and calls the Select_CarN method for that index. The
			// label does not follow the index (index 2 shows "Car 3", index 10 shows "Car 17"), so
			// this chain and the Select_CarN methods must be changed together.
			carNameLabel.text = "Car 57";
			Select_Car0 ();

		} else {
			if (selectedCarPref == 1) {
				carNameLabel.text = "Car 1";
				Select_Car1 ();

			} else {
				if (selectedCarPref == 2) {
					carNameLabel.text = "Car 3";
					Select_Car2 ();

				} else {
					if (selectedCarPref == 3) {
						carNameLabel.text = "Car 4";
						Select_Car3 ();

					} else {
						if (selectedCarPref == 4) {
							carNameLabel.text = "Car 5";
							Select_Car4 ();

						} else {
							if (selectedCarPref == 5) {
								carNameLabel.text = "Car 6";
								Select_Car5 ();

							} else {
								if (selectedCarPref == 6) {
									carNameLabel.text = "Car 8";
									Select_Car6 ();

								} else {
									if (selectedCarPref == 7) {
										carNameLabel.text = "Car 10";
										Select_Car7 ();

									} else {
										if (selectedCarPref == 8) {
											carNameLabel.text = "Car 11";
											Select_Car8 ();

										} else {
											if (selectedCarPref == 9) {
												carNameLabel.text = "Car 13";
												Select_Car9 ();

											} else {
												if (selectedCarPref == 10) {
													carNameLabel.text = "Car 17";
													Select_Car10 ();

												} else {
													if (selectedCarPref == 11) {
														carNameLabel.text = "Car 21";
														Select_Car11 ();

													} else {
														if (selectedCarPref == 12) {
															carNameLabel.text = "Car 22";
															Select_Car12 ();

														} else {
															if (selectedCarPref == 13) {
																carNameLabel.text = "Car 23";
																Select_Car13 ();

															} else {
																if (selectedCarPref == 14) {
																	carNameLabel.text = "Car 26";
																	Select_Car14 ();

																} else {
																	if (selectedCarPref == 15) {
																		carNameLabel.text = "Car 27";
																		Select_Car15 ();

																	} else {
																		if (selectedCarPref == 16) {
																			carNameLabel.text = "Car 29";
																			Select_Car16 ();

																		} else {
																			if (selectedCarPref == 17) {
																				carNameLabel.text = "Car 35";
																				Select_Car17 ();

																			} else {
																				if (selectedCarPref == 18) {
																					carNameLabel.text = "Car 38";
																					Select_Car18 ();

																				} else {
																					if (selectedCarPref == 19) {
																						carNameLabel.text = "Car 40";
																						Select_Car19 ();

																					} else {
																						if (selectedCarPref == 20) {
																							carNameLabel.text = "Car 42";
																							Select_Car20 ();

																						} else {
																							if (selectedCarPref == 21) {
																								carNameLabel.text = "Car 43";
																								Select_Car21 ();

																							} else {
																								if (selectedCarPref == 22) {
																									carNameLabel.text = "Car 45";
																									Select_Car22 ();

																								} else {
																									if (selectedCarPref == 23) {
																										carNameLabel.text = "Car 48";
																										Select_Car23 ();

																									} else {
																										if (selectedCarPref == 24) {
																											carNameLabel.text = "Car 50";
																											Select_Car24 ();

																										} else {
																											if (selectedCarPref == 25) {
																												carNameLabel.text = "Car 53";
																												Select_Car25 ();

																											} else {
																												if (selectedCarPref == 26) {
																													carNameLabel.text = "Car 60";
																													Select_Car26 ();

																												} else {
																													if (selectedCarPref == 27) {
																														carNameLabel.text = "Car 86";
																														Select_Car27 ();

																													}  else {
																																if (selectedCarPref == 28) {
																																	carNameLabel.text = "Car 18";
																																	Select_Car28 ();

																																} else {
																																		if (selectedCarPref == 29) {
																																			carNameLabel.text = "Car 30";
																																			Select_Car29 ();

																																		} else {
																																			if (selectedCarPref == 30) {
																																				carNameLabel.text = "Car 49";
																																				Select_Car30 ();

																																			} else {
																																				if (selectedCarPref == 31) {
																																					carNameLabel.text = "Car 52";
																																					Select_Car31 ();

																																				} else {
																																					if (selectedCarPref == 32) {
																																						carNameLabel.text = "Car 59";
																																						Select_Car32 ();

																																					} else {
																																						if (selectedCarPref == 33) {
																																							carNameLabel.text = "Police Car";
																																							Select_Car33 ();

																																						} else {
																																							// For an out-of-range saved index, for example 40,
																																							// Select_Car0 resets selectedCarPref to 0. The
																																							// cars[selectedCarPref] lookup below then stays in
																																							// bounds.
																																							carNameLabel.text = "Car 57";
																																							Select_Car0 ();
																																						}
																																					}
																																				}
																																			}
																																		}
																																	}
																																}
																															}
																												}
																											}
																										}
																									}
																								}
																							}
																						}
																					}
																				}
																			}
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
					}
				}
		}

		// Repeats the hide and show that Select_CarN already did, now using the index as resolved
		// by the chain.
		HideOthers ();
		cars [selectedCarPref].SetActive (true);
		ManageCarColorScripts (); //manage color scripts

		// ManageCarColorScripts has already scheduled this click. A second one does no harm
		// because both read the same index once their delay ends.
		StartCoroutine (TriggerOnClick ());
	}
	//Color Adjuster


	//randomize color
	public void RandomColor ()
	{
		// Random.Range with float arguments can return either end of the range. For example, with
		// 0.2 and 0.8 each channel gets some value v where 0.2 ≤ v ≤ 0.8, chosen independently of
		// the other two.
		redUIScrollbar.value = Random.Range (ScrollBarMinVal, ScrollBarMaxVal);

		greenUIScrollbar.value = Random.Range (ScrollBarMinVal, ScrollBarMaxVal);

		blueUIScrollbar.value = Random.Range (ScrollBarMinVal, ScrollBarMaxVal);
	}
	//randomize color

	#region Map Pref Voids
	public void Select_Map1()
	{
		// The label and the stored preference are updated together. LoadLevel_SinglePlayer reads
		// the preference back from PlayerPrefs rather than from the field.
		mapNameLabel.text = "Map 1";
		PlayerPrefs.SetInt ("selectedMapPref", 1);
	}

	public void Select_Map2()
	{
		mapNameLabel.text = "Map 2";
		PlayerPrefs.SetInt ("selectedMapPref", 2);
	}

	public void Select_Map3()
	{
		mapNameLabel.text = "Map 3";
		PlayerPrefs.SetInt ("selectedMapPref", 3);
	}
	#endregion

	#region download assets on demand
	/// <summary>
	/// Starts an Addressables download-size query for the given key and releases its handle inside
	/// the completion callback. The method itself returns before the size is known.
	/// </summary>
	void GetAssetDownloadSize(string bundleName)
	{
		long Downloadsize = 0;

		// The handle is released inside the callback, after Result has been read, because reading
		// Result from a released handle is not valid.
		Addressables.GetDownloadSizeAsync(bundleName).Completed += (getValue) =>
		{
			Downloadsize = getValue.Result;
			Addressables.Release(getValue);
		};
	}

	/// <summary>
	/// Coroutine that downloads the map's dependencies while updating loadingText1, then hands off
	/// to an Addressables scene load that replaces the current scene.
	/// </summary>
	IEnumerator LoadScene_SinglePlayer(string sceneName)
	{
		// Waits one frame before starting the work, so the caller's frame finishes first.
		yield return null;

		GetAssetDownloadSize(sceneName);

		// Passing false means the handle is not released automatically, so IsDone and
		// PercentComplete stay readable in the loop below; it is released after the loop.
		AsyncOperationHandle downloadHandle = Addressables.DownloadDependenciesAsync(sceneName, false);
		downloadHandle.Completed += (handle) =>
		{
			// Runs once the dependency download completes. It loads the scene in Single mode,
			// activates it on load and passes a loading priority of 100.
			Addressables.LoadSceneAsync(sceneName, LoadSceneMode.Single, true, 100);
		};
		while (!downloadHandle.IsDone)
		{
			// PercentComplete runs from 0 to 1 and is truncated, not rounded. For example, 0.456 ×
			// 100 = 45.6 is shown as "Loading: 45%".
			loadingText1.text = string.Format("Loading: {0}%", (int)(downloadHandle.PercentComplete * 100));
			yield return null;
		}
		// Runs only after IsDone is true, so the Completed callback above has already read the
		// handle.
		Addressables.Release(downloadHandle);
	}
	#endregion

	//single player
	public void LoadLevel_SinglePlayer ()
	{
		// Reads the map from PlayerPrefs instead of the field, so it uses the value saved by the
		// most recent Select_MapN call.
		selectedMapPref = PlayerPrefs.GetInt ("selectedMapPref", 1);

		// Only map values 1 to 3 start a load. Any other value starts no coroutine, although the
		// mode string below is still written.
		if (selectedMapPref == 1 ) {
			StartCoroutine(LoadScene_SinglePlayer(MCM_Scene1GameAddress));

		} else {
			if (selectedMapPref == 2) {
				StartCoroutine(LoadScene_SinglePlayer(MCM_Scene2GameAddress));

			} else {
				if (selectedMapPref == 3) {
					StartCoroutine(LoadScene_SinglePlayer(MCM_Scene3GameAddress));

				}
			}
		}
		// This runs right after the coroutine is started, and the coroutine does not reach its
		// download until the next frame. So the value is stored before any scene change happens.
		PlayerPrefs.SetString ("single_Multi_Pref", "SinglePlayer");

	}
	//single player

	private void Update()
	{
		//O key
		if( Input.GetKeyUp(KeyCode.O) )
		{
			// An alpha of exactly 0 counts as hidden. Pressing O while a fade-in is still running
			// (alpha between 0 and 1) therefore takes the hide branch.
			if (gameOptionsWidget.alpha == 0) {
				TweenAlpha.Begin(gameOptions, .2f, 1, 0);
				TweenPosition.Begin(MGLogoButton, .2f, new Vector3(57,0,0) );
				TweenPosition.Begin(containerPaintTween, .2f, new Vector3(-77,2,0) );
			} else {
				// Hiding fades out in 0.1 s, twice as fast as showing. The logo button and paint
				// container are tweened back to their other positions.
				TweenAlpha.Begin(gameOptions, .1f, 0, 0);
				TweenPosition.Begin(MGLogoButton, .2f, new Vector3(-57,30,0) );
				TweenPosition.Begin(containerPaintTween, .2f, new Vector3(77,2,0) );
			}
		}
	}

	//MCM
	public void LoadLevel_MCM_Lobby ()
	{
		// SceneManager.LoadScene finishes the switch on a later frame, so the PlayerPrefs write on
		// the next line still runs in this scene.
		SceneManager.LoadScene ("MCM_Lobby");
		PlayerPrefs.SetString ("single_Multi_Pref", "MultiPlayer");

	}

	//Car Select Voids
	public void HideOthers ()
	{
		// Deactivates every car. Callers then activate exactly one, cars[selectedCarPref].
		foreach (GameObject obj in cars) 
		{
			obj.SetActive (false);
		}
	}

	//click and select cars
	IEnumerator TriggerOnClick ()
	{
		// The 0.2 s wait gives the scroll view time to be laid out before it is centered.
		yield return new WaitForSeconds(.2f);
		// The index is read after the wait, so a selection that changed during the delay is the
		// one that gets centered.
		scrollViewItems [selectedCarPref].OnClick ();
	}

	//Select car Code
	private void DisableCarColorScripts ()
	{
		// Disables all 33 paint scripts, one per field, so that at most one stays enabled once
		// ManageCarColorScripts turns the chosen one back on.
		carColorAventador.enabled = false;
		carColorRaceCar2.enabled = false;
		carColorCamaro.enabled = false;
		carColor_Car_4.enabled = false;
		carColorCar5.enabled = false;
		carColor_Car_6.enabled = false;
		carColor_Car_8.enabled = false;
		carColorCar10.enabled = false;
		carColorCar11.enabled = false;
		carColor_Car_13.enabled = false;
		carColorFordGT.enabled = false;
		carColorRaceCar3.enabled = false;
		carColorPagani.enabled = false;
		carColorHuracan.enabled = false;
		carColorCar26.enabled = false;
		carColorLaFerrari.enabled = false;
		carColorVeyron.enabled = false;
		carColorCar35.enabled = false;
		carColorCar38.enabled = false;
		carColorCar40.enabled = false;
		carColorEnzo.enabled = false;
		carColorVeneno.enabled = false;
		carColorViper.enabled = false;
		carColorCar48.enabled = false;
		carColorRaceCar1.enabled = false;
		carColor_Car_53.enabled = false;
		carColorClassicCar2.enabled = false;
		carColor_Car18.enabled = false;
		carColor_Car30.enabled = false;
		carColor_Car49.enabled = false;
		carColor_Car52.enabled = false;
		carColor_Car59.enabled = false;
		carColor_CarPolice.enabled = false;

		// A tween duration of 0 sets alpha 0 immediately, so the panel vanishes before any fade-in
		// starts.
		if (containerColors != null)
		{
			TweenAlpha.Begin(containerColors, 0,0,0);
		}
	}

	/// <summary>
	/// Maps selectedCarPref to its paint script. Each branch first disables all scripts, then
	/// enables the chosen one and fades containerColors to full alpha over 0.2 s. It ends by
	/// scheduling the scroll-item click.
	/// </summary>
	public void ManageCarColorScripts ()
	{
		if (selectedCarPref == 0) {

			// Disabling has to come before enabling. Done the other way round,
			// DisableCarColorScripts would switch off the script just turned on.
			DisableCarColorScripts ();
			carColorAventador.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 1) {

			DisableCarColorScripts ();
			carColorRaceCar2.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 2) {

			DisableCarColorScripts ();
			carColorCamaro.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 3) {

			DisableCarColorScripts ();
			carColor_Car_4.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 4) {

			DisableCarColorScripts ();
			carColorCar5.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 5) {

			DisableCarColorScripts ();
			carColor_Car_6.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 6) {

			DisableCarColorScripts ();
			carColor_Car_8.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 7) {

			DisableCarColorScripts ();
			carColorCar10.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 8) {

			DisableCarColorScripts ();
			carColorCar11.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 9) {

			DisableCarColorScripts ();
			carColor_Car_13.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 10) {

			DisableCarColorScripts ();
			carColorFordGT.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 11) {

			DisableCarColorScripts ();
			carColorRaceCar3.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 12) {

			DisableCarColorScripts ();
			carColorPagani.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 13) {

			DisableCarColorScripts ();
			carColorHuracan.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 14) {

			DisableCarColorScripts ();
			carColorCar26.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 15) {

			DisableCarColorScripts ();
			carColorLaFerrari.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 16) {

			DisableCarColorScripts ();
			carColorVeyron.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 17) {

			DisableCarColorScripts ();
			carColorCar35.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 18) {

			DisableCarColorScripts ();
			carColorCar38.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 19) {

			DisableCarColorScripts ();
			carColorCar40.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 20) {

			DisableCarColorScripts ();
			carColorEnzo.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 21) {

			DisableCarColorScripts ();
			carColorVeneno.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 22) {

			DisableCarColorScripts ();
			carColorViper.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 23) {

			DisableCarColorScripts ();
			carColorCar48.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 24) {

			DisableCarColorScripts ();
			carColorRaceCar1.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 25) {

			DisableCarColorScripts ();
			carColor_Car_53.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 26) {

			DisableCarColorScripts ();
			carColorClassicCar2.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 27) {

			// Index 27 has no paint script, so only the disable step runs. The color panel stays
			// at alpha 0 for this car.
			DisableCarColorScripts ();

		} else if (selectedCarPref == 28) {

			DisableCarColorScripts ();
			carColor_Car18.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 29) {

			DisableCarColorScripts ();
			carColor_Car30.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 30) {

			DisableCarColorScripts ();
			carColor_Car49.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 31) {

			DisableCarColorScripts ();
			carColor_Car52.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 32) {

			DisableCarColorScripts ();
			carColor_Car59.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else if (selectedCarPref == 33) {

			DisableCarColorScripts ();
			carColor_CarPolice.enabled = true;
			TweenAlpha.Begin(containerColors, .2f,1,0);

		} else 
		{
			// An unknown index leaves every paint script off and the color panel hidden.
			DisableCarColorScripts ();
		}

		// Each selection ends by centering the scroll view on the matching item after 0.2 s.
		StartCoroutine (TriggerOnClick ());
	}

	/// <summary>
	/// Each Select_CarN follows the same order: store the index, hide all cars, update the paint
	/// scripts and panel, show the chosen car, then set its label. The index is stored first
	/// because ManageCarColorScripts and the delayed click both read it.
	/// </summary>
	public void Select_Car0() {
		selectedCarPref = 0;
		HideOthers ();
		ManageCarColorScripts ();
		cars [0].SetActive (true);
		// ManageCarColorScripts has already enabled this script for index 0, so this line leaves
		// the state unchanged.
		carColorAventador.enabled = true;
		carNameLabel.text = "Car 57";
	}

	public void Select_Car1() {
		selectedCarPref = 1;
		HideOthers ();
		ManageCarColorScripts ();
		cars [1].SetActive (true);
		carColorRaceCar2.enabled = true;
		carNameLabel.text = "Car 1";
	}

	public void Select_Car2() {
		selectedCarPref = 2;
		HideOthers ();
		ManageCarColorScripts ();
		cars [2].SetActive (true);
		carColorCamaro.enabled = true;
		carNameLabel.text = "Car 3";
	}

	public void Select_Car3() {
		selectedCarPref = 3;
		HideOthers ();
		ManageCarColorScripts ();
		cars [3].SetActive (true);
		carColor_Car_4.enabled = true;
		carNameLabel.text = "Car 4";
	}

	public void Select_Car4() {
		selectedCarPref = 4;
		HideOthers ();
		ManageCarColorScripts ();
		cars [4].SetActive (true);
		carColorCar5.enabled = true;
		carNameLabel.text = "Car 5";
	}

	public void Select_Car5() {
		selectedCarPref = 5;
		HideOthers ();
		ManageCarColorScripts ();
		cars [5].SetActive (true);
		carColor_Car_6.enabled = true;
		carNameLabel.text = "Car 6";
	}

	public void Select_Car6() {
		selectedCarPref = 6;
		HideOthers ();
		ManageCarColorScripts ();
		cars [6].SetActive (true);
		carColor_Car_8.enabled = true;
		carNameLabel.text = "Car 8";
	}

	public void Select_Car7() {
		selectedCarPref = 7;
		HideOthers ();
		ManageCarColorScripts ();
		cars [7].SetActive (true);
		carColorCar10.enabled = true;
		carNameLabel.text = "Car 10";
	}

	public void Select_Car8() {
		selectedCarPref = 8;
		HideOthers ();
		ManageCarColorScripts ();
		cars [8].SetActive (true);
		carColorCar11.enabled = true;
		carNameLabel.text = "Car 11";
	}

	public void Select_Car9() {
		selectedCarPref = 9;
		HideOthers ();
		ManageCarColorScripts ();
		cars [9].SetActive (true);
		carColor_Car_13.enabled = true;
		carNameLabel.text = "Car 13";
	}

	public void Select_Car10() {
		selectedCarPref = 10;
		HideOthers ();
		ManageCarColorScripts ();
		cars [10].SetActive (true);
		carColorFordGT.enabled = true;
		carNameLabel.text = "Car 17";
	}

	public void Select_Car11() {
		selectedCarPref = 11;
		HideOthers ();
		ManageCarColorScripts ();
		cars [11].SetActive (true);
		carColorRaceCar3.enabled = true;
		carNameLabel.text = "Car 21";
	}

	public void Select_Car12() {
		selectedCarPref = 12;
		HideOthers ();
		ManageCarColorScripts ();
		cars [12].SetActive (true);
		carColorPagani.enabled = true;
		carNameLabel.text = "Car 22";
	}

	public void Select_Car13() {
		selectedCarPref = 13;
		HideOthers ();
		ManageCarColorScripts ();
		cars [13].SetActive (true);
		carColorHuracan.enabled = true;
		carNameLabel.text = "Car 23";
	}

	public void Select_Car14() {
		selectedCarPref = 14;
		HideOthers ();
		ManageCarColorScripts ();
		cars [14].SetActive (true);
		carColorCar26.enabled = true;
		carNameLabel.text = "Car 26";
	}

	public void Select_Car15() {
		selectedCarPref = 15;
		HideOthers ();
		ManageCarColorScripts ();
		cars [15].SetActive (true);
		carColorLaFerrari.enabled = true;
		carNameLabel.text = "Car 27";
	}

	public void Select_Car16() {
		selectedCarPref = 16;
		HideOthers ();
		ManageCarColorScripts ();
		cars [16].SetActive (true);
		carColorVeyron.enabled = true;
		carNameLabel.text = "Car 29";
	}

	public void Select_Car17() {
		selectedCarPref = 17;
		HideOthers ();
		ManageCarColorScripts ();
		cars [17].SetActive (true);
		carColorCar35.enabled = true;
		carNameLabel.text = "Car 35";
	}

	public void Select_Car18() {
		selectedCarPref = 18;
		HideOthers ();
		ManageCarColorScripts ();
		cars [18].SetActive (true);
		carColorCar38.enabled = true;
		carNameLabel.text = "Car 38";
	}

	public void Select_Car19() {
		selectedCarPref = 19;
		HideOthers ();
		ManageCarColorScripts ();
		cars [19].SetActive (true);
		carColorCar40.enabled = true;
		carNameLabel.text = "Car 40";
	}

	public void Select_Car20() {
		selectedCarPref = 20;
		HideOthers ();
		ManageCarColorScripts ();
		cars [20].SetActive (true);
		carColorEnzo.enabled = true;
		carNameLabel.text = "Car 42";
	}

	public void Select_Car21() {
		selectedCarPref = 21;
		HideOthers ();
		ManageCarColorScripts ();
		cars [21].SetActive (true);
		carColorVeneno.enabled = true;
		carNameLabel.text = "Car 43";
	}

	public void Select_Car22() {
		selectedCarPref = 22;
		HideOthers ();
		ManageCarColorScripts ();
		cars [22].SetActive (true);
		carColorViper.enabled = true;
		carNameLabel.text = "Car 45";
	}

	public void Select_Car23() {
		selectedCarPref = 23;
		HideOthers ();
		ManageCarColorScripts ();
		cars [23].SetActive (true);
		carColorCar48.enabled = true;
		carNameLabel.text = "Car 48";
	}

	public void Select_Car24() {
		selectedCarPref = 24;
		HideOthers ();
		ManageCarColorScripts ();
		cars [24].SetActive (true);
		carColorRaceCar1.enabled = true;
		carNameLabel.text = "Car 50";
	}

	public void Select_Car25() {
		selectedCarPref = 25;
		HideOthers ();
		ManageCarColorScripts ();
		cars [25].SetActive (true);
		carColor_Car_53.enabled = true;
		carNameLabel.text = "Car 53";
	}

	public void Select_Car26() {
		selectedCarPref = 26;
		HideOthers ();
		ManageCarColorScripts ();
		cars [26].SetActive (true);
		carColorClassicCar2.enabled = true;
		carNameLabel.text = "Car 60";
	}

	/// <summary>
	/// Unlike the other Select_CarN methods, this one enables no paint script, which matches the
	/// index-27 branch in ManageCarColorScripts.
	/// </summary>
	public void Select_Car27() {
		selectedCarPref = 27;
		HideOthers ();
		ManageCarColorScripts ();
		cars [27].SetActive (true);
		carNameLabel.text = "Car 86";
	}

	public void Select_Car28() {
		selectedCarPref = 28;
		HideOthers ();
		ManageCarColorScripts ();
		cars [28].SetActive (true);
		carColor_Car18.enabled = true;
		carNameLabel.text = "Car 18";
	}

	public void Select_Car29() {
		selectedCarPref = 29;
		HideOthers ();
		ManageCarColorScripts ();
		cars [29].SetActive (true);
		carColor_Car30.enabled = true;
		carNameLabel.text = "Car 30";
	}

	public void Select_Car30() {
		selectedCarPref = 30;
		HideOthers ();
		ManageCarColorScripts ();
		cars [30].SetActive (true);
		carColor_Car49.enabled = true;
		carNameLabel.text = "Car 49";
	}

	public void Select_Car31() {
		selectedCarPref = 31;
		HideOthers ();
		ManageCarColorScripts ();
		cars [31].SetActive (true);
		carColor_Car52.enabled = true;
		carNameLabel.text = "Car 52";
	}

	public void Select_Car32() {
		selectedCarPref = 32;
		HideOthers ();
		ManageCarColorScripts ();
		cars [32].SetActive (true);
		carColor_Car59.enabled = true;
		carNameLabel.text = "Car 59";
	}

	public void Select_Car33() {
		selectedCarPref = 33;
		HideOthers ();
		ManageCarColorScripts ();
		cars [33].SetActive (true);
		carColor_CarPolice.enabled = true;
		carNameLabel.text = "Police Car";
	}
	//Car Select Voids

	//LUT Title Screen and Game Saves
	public void TriggerOnClickVoidLUT()
	{
		// Clicks the LUT scroll item for the saved index. The array must have an item at every
		// index the Select_LUT_* methods can store, from 0 to 35.
		scrollViewItemsLUT [selectedLUTPref].OnClick ();
	}

	/// <summary>
	/// Writes the current LUT index to PlayerPrefs, where Start reads it on the next visit.
	/// </summary>
	void SelectedLUTPrefVoid()
	{
		PlayerPrefs.SetInt ("selectedLUTPref", selectedLUTPref);
	}
	#region LUT Voids
	public void Select_LUT_00 ()
	{
		selectedLUTPref = 00;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_01 ()
	{
		selectedLUTPref = 01;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_02 ()
	{
		selectedLUTPref = 02;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_03 ()
	{
		selectedLUTPref = 03;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_04 ()
	{
		selectedLUTPref = 04;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_05 ()
	{
		selectedLUTPref = 05;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_06 ()
	{
		selectedLUTPref = 06;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_07 ()
	{
		selectedLUTPref = 07;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_08 ()
	{
		// C# has no octal literals, so the leading zero is ignored here. 08 and 09 compile as
		// decimal 8 and 9.
		selectedLUTPref = 08;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_09 ()
	{
		selectedLUTPref = 09;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_10 ()
	{
		selectedLUTPref = 10;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_11 ()
	{
		selectedLUTPref = 11;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_12 ()
	{
		selectedLUTPref = 12;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_13 ()
	{
		selectedLUTPref = 13;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_14 ()
	{
		selectedLUTPref = 14;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_15 ()
	{
		selectedLUTPref = 15;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_16 ()
	{
		selectedLUTPref = 16;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_17 ()
	{
		selectedLUTPref = 17;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_18 ()
	{
		selectedLUTPref = 18;

		SelectedLUTPrefVoid();
	}

	public void Select_LUT_19 ()
	{
		selectedLUTPref = 19;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_20 ()
	{
		selectedLUTPref = 20;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_21 ()
	{
		selectedLUTPref = 21;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_22 ()
	{
		selectedLUTPref = 22;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_23 ()
	{
		selectedLUTPref = 23;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_24 ()
	{
		selectedLUTPref = 24;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_25 ()
	{
		selectedLUTPref = 25;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_26 ()
	{
		selectedLUTPref = 26;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_27 ()
	{
		selectedLUTPref = 27;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_28 ()
	{
		selectedLUTPref = 28;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_29 ()
	{
		selectedLUTPref = 29;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_30 ()
	{
		selectedLUTPref = 30;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_31 ()
	{
		selectedLUTPref = 31;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_32 ()
	{
		selectedLUTPref = 32;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_33 ()
	{
		selectedLUTPref = 33;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_34 ()
	{
		selectedLUTPref = 34;

		SelectedLUTPrefVoid();

	}

	public void Select_LUT_35 ()
	{
		selectedLUTPref = 35;

		SelectedLUTPrefVoid();

	}
	#endregion
	//LUT Title Screen and Game Saves

	//go to website
	public void GoToSeldeliaGames_Blank()
	{
		// openWindow is declared extern with "__Internal", so it is resolved from code linked into
		// the player build itself (as with a WebGL browser plugin). Where no such function is
		// linked, the call throws at runtime.
		openWindow ("http://www.studio-games.example/");
	}

	public void GoToDownloadGame_Blank()
	{
		openWindow ("http://www.studio-games.example/download/");
	}
	//go to website new tab
}
