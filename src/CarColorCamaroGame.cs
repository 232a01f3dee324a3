using UnityEngine;

/// <summary>
/// Applies the saved Camaro colour in the race and, in multiplayer, sends it to others from the
/// owner only.
/// </summary>
public class CarColorCamaroGame : Photon.MonoBehaviour
{
    public GameObject CamaroBody;
    // PlayerPrefs storage values.
    float redColorCamaroPrefs;
    float greenColorCamaroPrefs;
    float blueColorCamaroPrefs;
    // Single Multi player config.
    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        bodyRenderer = CamaroBody.GetComponent<Renderer>();
        // Get Body Color.
        bodyColor = CamaroBody.GetComponent<Renderer>().material.color;
        // Get values from Playerprefs to change the body color.
        redColorCamaroPrefs = PlayerPrefs.GetFloat("redColorCamaro", bodyColor.r);
        greenColorCamaroPrefs = PlayerPrefs.GetFloat("greenColorCamaro", bodyColor.g);
        blueColorCamaroPrefs = PlayerPrefs.GetFloat("blueColorCamaro", bodyColor.b);
        // This is applied at once and again 0.1 s later, so the RPC is sent after networking is
        // set up.
        ManageCarColor();
        // When start set the bodycolor from storaged playerprefs.
        Invoke("ManageCarColor", 0.1f);
    }
    void ManageCarColor()
    {
        // Get actual number that sells single or multi-player actived
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);

        // Remote copies skip this branch and get their colour through the buffered RPC.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine)
        {
            // Change current car on UI Screen.
            bodyRenderer.material.color = new Color(redColorCamaroPrefs, greenColorCamaroPrefs, blueColorCamaroPrefs);

            // RPC Send car model.
            ChangeCarColor(new Vector3(redColorCamaroPrefs, greenColorCamaroPrefs, blueColorCamaroPrefs));
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCamaroPrefs, greenColorCamaroPrefs, blueColorCamaroPrefs);
        }
    }
    /// <summary>
    /// Buffered to others, so late joiners also receive the colour.
    /// </summary>
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {
        // The renderer can still be null if the RPC arrives before OnEnable.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }
        PhotonView photonView = PhotonView.Get(this);

        // Only the owner resends, so receivers do not bounce the RPC back.
        if (photonView.isMine)
        {
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
