using UnityEngine;

/// <summary>
/// Applies the saved Car11 colour in the race. In multiplayer the owner sends it to the others.
/// </summary>
public class CarColorCar11Game : Photon.MonoBehaviour
{
    public GameObject Car11Body;
    // PlayerPrefs storage values.
    float redColorCar11Prefs;
    float greenColorCar11Prefs;
    float blueColorCar11Prefs;
    // Single Multi player config.
    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;
    void OnEnable()
    {
        bodyRenderer = Car11Body.GetComponent<Renderer>();
        // Get Body Color.
        bodyColor = Car11Body.GetComponent<Renderer>().material.color;
        // Get values from Playerprefs to change the body color.
        redColorCar11Prefs = PlayerPrefs.GetFloat("redColorCar11", bodyColor.r);
        greenColorCar11Prefs = PlayerPrefs.GetFloat("greenColorCar11", bodyColor.g);
        blueColorCar11Prefs = PlayerPrefs.GetFloat("blueColorCar11", bodyColor.b);

        // This runs now and again after 0.1 s, so the RPC goes out once the network is ready.
        ManageCarColor();

        // When start set the bodycolor from storaged playerprefs.
        Invoke("ManageCarColor", 0.1f);
    }
    void ManageCarColor()
    {
        // Get actual number that sells single or multi-player actived
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);

        // Non-owners rely on the buffered RPC instead of local prefs.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine)
        {
            // Change current car on UI Screen.
            bodyRenderer.material.color = new Color(redColorCar11Prefs, greenColorCar11Prefs, blueColorCar11Prefs);

            // RPC Send car model.
            ChangeCarColor(new Vector3(redColorCar11Prefs, greenColorCar11Prefs, blueColorCar11Prefs));
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCar11Prefs, greenColorCar11Prefs, blueColorCar11Prefs);
        }
    }
    /// <summary>
    /// Buffered, so players who join later also get the colour.
    /// </summary>
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {
        // Guards against an RPC arriving before the renderer is cached.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }
        PhotonView photonView = PhotonView.Get(this);

        // Only the owner forwards the call, which prevents an echo loop.
        if (photonView.isMine)
        {
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
