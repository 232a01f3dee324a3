using UnityEngine;
using UnityEngine.UI;
using PhotonChatUI;

/// <summary>
/// Rear-view camera whose projection is flipped left-to-right so it reads as a mirror. The M key
/// toggles it and saves the choice, T restores it from that saved choice, and neither key acts
/// while a chat input field has focus.
/// </summary>
public class RearViewMirrorCam : Photon.MonoBehaviour
{
    Renderer[] Renderers;
    public static Camera rearViewCamera;

    // Single-Multi player config.
    string single_Multi_Pref;

    //UI Inputs Field Raw Image.
    public Transform chatUI;
    InputField messageInputField;
    InputField loginInputField;
    InputField channelNameInputField;
    bool areInputFieldsFocused;


    /// <summary>
    /// OnEnable runs before Start, so the static field is set before Start and Update use it.
    /// </summary>
    void OnEnable()
    {
        rearViewCamera = GetComponent<Camera>();
    }
    void Awake()
    {
        // Single-Multi player config. This script is attached to parent in multiplayer.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");

        // In multiplayer only the local player's copy stays enabled, so keys on one machine never
        // toggle cameras on other players' cars.
        if (single_Multi_Pref == "MultiPlayer" && !photonView.isMine)
        {
            this.enabled = false;
        }
    }
    void Start()
    {
        Matrix4x4 m = GetComponent<Camera>().projectionMatrix;
        // Negating X in projection space mirrors the image. Mirroring reverses triangle winding,
        // which is why culling is inverted around this camera's render.
        m *= Matrix4x4.Scale(new Vector3(-1f, 1f, 1)); //Mirror horizontally
        GetComponent<Camera>().projectionMatrix = m;

        // Rear View Mirror Rendering Camera enabled/disabled preferences.
        renderMirrorPref = PlayerPrefs.GetInt("renderMirrorPref", 0);
        // With no saved value the default is 0, so the mirror starts off on first run.
        if (renderMirrorPref == 1)
        {
            rearViewCamera.enabled = true;
        }
        else
        {
            rearViewCamera.enabled = false;
        }

        // PhotonChat UI inputfields to know if UI is focused.
        chatUI = FindObjectOfType<ChatUI>().GetComponent<Transform>();
        // These paths must match the chat UI hierarchy. If a child is renamed, Find returns null
        // and GetComponent throws here.
        messageInputField = chatUI.Find("Chatbox/Message").GetComponent<InputField>();
        loginInputField = chatUI.Find("Main Window/Login Window/Input/Login").GetComponent<InputField>();
        channelNameInputField = chatUI.Find("Main Window/New Channel Popup/Channel Name").GetComponent<InputField>();
    }

    /// <summary>
    /// Chat focus is checked every frame first, so letters typed into chat are not also read as T
    /// or M commands.
    /// </summary>
    void Update()
    {
        // Photonchat Inputs Fields Focus to avoid commands.
        if (messageInputField.isFocused || loginInputField.isFocused || channelNameInputField.isFocused)
        {
            areInputFieldsFocused = true;
        }
        else
        {
            areInputFieldsFocused = false;
        }
        // Render Camera T button on map: priority ON / mirror camera OFF.
        if (Input.GetKeyUp(KeyCode.T) && areInputFieldsFocused == false)
        {
            // While the map view is active, T always turns the mirror off. Otherwise T sets it
            // back to the saved preference.
            if (MCM_GameManager.mapCamViewActive == true)
            {
                rearViewCamera.enabled = false;

            }
            else if (MCM_GameManager.mapCamViewActive == false)
            {
                if (PlayerPrefs.GetInt("renderMirrorPref") == 0)
                {
                    rearViewCamera.enabled = false;

                }
                else if (PlayerPrefs.GetInt("renderMirrorPref") == 1)
                {
                    rearViewCamera.enabled = true;
                }
            }
        }
        // Rear View Mirror Rendering Camera Preferences. Mirror secure layer to not render images when typping.
        if (Input.GetKeyUp(KeyCode.M) && areInputFieldsFocused == false)
        {
            // M flips the current state and saves it as 1 or 0, so the choice survives restarts
            // and is what T later restores.
            if (rearViewCamera.enabled == true)
            {
                rearViewCamera.enabled = false;
                PlayerPrefs.SetInt("renderMirrorPref", 0);
            }
            else if (rearViewCamera.enabled == false)
            {
                rearViewCamera.enabled = true;
                PlayerPrefs.SetInt("renderMirrorPref", 1);
            }
        }
    }

    void OnPreCull()
    {
        // This must be reset in OnPostRender. If it is left on, every later camera renders with
        // its faces inside out.
        GL.invertCulling = true;

        // Renderers is never assigned in this class, so this early return is what keeps the loop
        // from running on null.
        if (Renderers == null || Renderers.Length == 0)  // Not found renderers on object... -> Next test
            return;

        foreach (Renderer R in Renderers)
        {
            R.enabled = false;
        }
    }

    void OnPostRender()
    {
        // This undoes the flip from OnPreCull so other cameras cull normally.
        GL.invertCulling = false;

        if (Renderers == null || Renderers.Length == 0) // Not found renderers on object... -> Exist
            return;

        foreach (Renderer R in Renderers)
        {   // Enable other renderers of object
            R.enabled = true;
        }
    }
    /// <summary>
    /// Start overwrites this from PlayerPrefs before Update reads it.
    /// </summary>
    int renderMirrorPref = 1;
}
