using UnityEngine;

/// <summary>
/// Applies the saved Car10 colour in the race. In multiplayer the owner sends it to the others.
/// </summary>
public class CarColorCar10Game : Photon.MonoBehaviour
{
    public GameObject Car10Body;
    // PlayerPrefs storage values.
    float redColorCar10Prefs;
    float greenColorCar10Prefs;
    float blueColorCar10Prefs;
    // Single Multi player config.
    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;
    void OnEnable()
    {
        bodyRenderer = Car10Body.GetComponent<Renderer>();
        // Get Body Color.
        bodyColor = Car10Body.GetComponent<Renderer>().material.color;
        // Get values from Playerprefs to change the body color.
        redColorCar10Prefs = PlayerPrefs.GetFloat("redColorCar10", bodyColor.r);
        greenColorCar10Prefs = PlayerPrefs.GetFloat("greenColorCar10", bodyColor.g);
        blueColorCar10Prefs = PlayerPrefs.GetFloat("blueColorCar10", bodyColor.b);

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

        // Non-owners do not apply prefs here and rely on the buffered RPC.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine)
        {
            // Change current car on UI Screen.
            bodyRenderer.material.color = new Color(redColorCar10Prefs, greenColorCar10Prefs, blueColorCar10Prefs);

            // RPC Send car model.
            ChangeCarColor(new Vector3(redColorCar10Prefs, greenColorCar10Prefs, blueColorCar10Prefs));
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCar10Prefs, greenColorCar10Prefs, blueColorCar10Prefs);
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
