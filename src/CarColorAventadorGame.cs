using UnityEngine;

/// <summary>
/// Applies the saved Aventador colour in the race. In multiplayer the owner also sends it to other
/// players.
/// </summary>
public class CarColorAventadorGame : Photon.MonoBehaviour
{
    public GameObject AventadorBody;
    // PlayerPrefs storage values.
    float redColorAventadorPrefs;
    float greenColorAventadorPrefs;
    float blueColorAventadorPrefs;
    // Single Multi player config.
    string single_Multi_Pref;

    Renderer bodyRenderer;
    Color bodyColor;
    void OnEnable()
    {
        bodyRenderer = AventadorBody.GetComponent<Renderer>();
        // Get Body Color.
        bodyColor = AventadorBody.GetComponent<Renderer>().material.color;
        // Get values from Playerprefs to change the body color.
        redColorAventadorPrefs = PlayerPrefs.GetFloat("redColorAventador", bodyColor.r);
        greenColorAventadorPrefs = PlayerPrefs.GetFloat("greenColorAventador", bodyColor.g);
        blueColorAventadorPrefs = PlayerPrefs.GetFloat("blueColorAventador", bodyColor.b);

        // This is applied at once and again 0.1 s later. The delayed call lets the RPC go out
        // after the PhotonView is ready.
        ManageCarColor();

        // When start set the bodycolor from storaged playerprefs.
        Invoke("ManageCarColor", 0.1f);
    }
    void ManageCarColor()
    {
        // Get actual number that sells single or multi-player actived
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);

        // Only the owner broadcasts. Remote copies get their colour from the buffered RPC, not
        // from local prefs.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine)
        {
            // Change current car on UI Screen.
            bodyRenderer.material.color = new Color(redColorAventadorPrefs, greenColorAventadorPrefs, blueColorAventadorPrefs);

            // RPC Send car model.
            ChangeCarColor(new Vector3(redColorAventadorPrefs, greenColorAventadorPrefs, blueColorAventadorPrefs));
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            // Any other mode string, such as an unset one, changes nothing.
            bodyRenderer.material.color = new Color(redColorAventadorPrefs, greenColorAventadorPrefs, blueColorAventadorPrefs);
        }
    }
    /// <summary>
    /// OthersBuffered stores the call on the server, so players who join later still get this
    /// colour.
    /// </summary>
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {
        // A buffered RPC can arrive before OnEnable has cached the renderer, so that case is
        // skipped.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }
        PhotonView photonView = PhotonView.Get(this);

        // Remote receivers do not resend, which stops an RPC loop between clients.
        if (photonView.isMine)
        {
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
