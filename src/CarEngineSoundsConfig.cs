/*
 * Chooses which of seven engine sound objects under the car is active, keyed by the stored
 * EngineSoundsPref index 0 to 6. On enable the saved index is applied. Pressing J in Update
 * advances the index by one, wrapping 6 back to 0, activates the matching object and saves the
 * index. Both apply paths first deactivate every child of engineSoundsTransform and then activate
 * the one object found by path under this transform.
 */
using UnityEngine;

public class CarEngineSoundsConfig : Photon.MonoBehaviour
{
    public Transform engineSoundsTransform;

    // Variable to store engine sound swicther
    int soundEngineInt;

    // Single-Multi player config.
    string single_Multi_Pref;

    void Awake()
    {
        // Single-Multi player config. This script is attached to parent in multiplayer.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");

        // In multiplayer, copies owned by other players disable this component, so their Update
        // never runs and J only switches the local car's sound.
        if (single_Multi_Pref == "MultiPlayer" && !photonView.isMine)
        {
            this.enabled = false;
        }
    }

    void OnEnable()
    {
        SetEngineSoundFromPrefs(PlayerPrefs.GetInt("EngineSoundsPref", 0));
    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.J)) // Switch engine sounds
        {
            // The index is re-read from PlayerPrefs rather than taken from the field, so it
            // follows the stored value; for example, a stored 6 becomes 7 and wraps to 0.
            soundEngineInt = PlayerPrefs.GetInt("EngineSoundsPref", 0);
            soundEngineInt += 1; // Selected Engine Sound in Update buttons.
            if (soundEngineInt > 6)
            {
                soundEngineInt = 0;
            }
            // SetEngineSound selects from the soundEngineInt field, so that field must be set
            // before this call.
            SetEngineSound(soundEngineInt);
            PlayerPrefs.SetInt("EngineSoundsPref", soundEngineInt);
        }
    }
    void DisableAllEngineSounds()
    {
        foreach (Transform t in engineSoundsTransform)
        {
            t.gameObject.SetActive(false);
        }
    }
    void SetEngineSoundFromPrefs(int engineSoundsPref)
    {
        // The case is decided by the stored preference read here; an index outside 0 to 6 matches
        // no case and leaves every sound deactivated.
        engineSoundsPref = PlayerPrefs.GetInt("EngineSoundsPref", 0);
        DisableAllEngineSounds();
        switch (engineSoundsPref)
        {
            case 0:
                transform.Find("Engine Sounds/00 i6_german_1").gameObject.SetActive(true);
                break;
            case 1:
                transform.Find("Engine Sounds/01 V8_american_classic").gameObject.SetActive(true);
                break;
            case 2:
                transform.Find("Engine Sounds/02 v12_italian").gameObject.SetActive(true);
                break;
            case 3:
                transform.Find("Engine Sounds/03 v12_british").gameObject.SetActive(true);
                break;
            case 4: 
                transform.Find("Engine Sounds/04 i4_german").gameObject.SetActive(true);
                break;
            case 5: 
                transform.Find("Engine Sounds/05 i6_german_2").gameObject.SetActive(true);
                break;
            case 6: 
                transform.Find("Engine Sounds/06 rotary_x8").gameObject.SetActive(true);
                break;
        }
    }
    void SetEngineSound(int engineSound)
    {
        engineSound = soundEngineInt;
        DisableAllEngineSounds();
        switch (engineSound)
        {
            case 0:
                transform.Find("Engine Sounds/00 i6_german_1").gameObject.SetActive(true);
                break;
            case 1:
                transform.Find("Engine Sounds/01 V8_american_classic").gameObject.SetActive(true);
                break;
            case 2:
                transform.Find("Engine Sounds/02 v12_italian").gameObject.SetActive(true);
                break;
            case 3:
                transform.Find("Engine Sounds/03 v12_british").gameObject.SetActive(true);
                break;
            case 4:
                transform.Find("Engine Sounds/04 i4_german").gameObject.SetActive(true);
                break;
            case 5:
                transform.Find("Engine Sounds/05 i6_german_2").gameObject.SetActive(true);
                break;
            case 6:
                transform.Find("Engine Sounds/06 rotary_x8").gameObject.SetActive(true);
                break;
        }
    }
}
