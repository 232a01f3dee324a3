/*
 * Applies the color saved by the CarColorLaFerrari picker to the car in play and, in multiplayer,
 * sends it to the other clients. OnEnable loads the three channels, with the material color as
 * fallback, and calls ManageCarColor at once and again 0.1 seconds later. ManageCarColor branches
 * on single_Multi_Pref. Single player only paints locally. The owner in multiplayer paints and
 * calls ChangeCarColor, which relays a buffered Photon RPC.
 */
using UnityEngine;

public class CarColorLaFerrariGame : Photon.MonoBehaviour {

    public GameObject LaFerrariBody;

    float redColorLaFerrariPrefs; //For Prefs
    float greenColorLaFerrariPrefs;
    float blueColorLaFerrariPrefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        // Cached for ChangeCarColor, which null-checks it before painting.
        bodyRenderer = LaFerrariBody.GetComponent<Renderer>();

        bodyColor = LaFerrariBody.GetComponent<Renderer>().material.color;

        redColorLaFerrariPrefs = PlayerPrefs.GetFloat("redColorLaFerrari", bodyColor.r);
        greenColorLaFerrariPrefs = PlayerPrefs.GetFloat("greenColorLaFerrari", bodyColor.g);
        blueColorLaFerrariPrefs = PlayerPrefs.GetFloat("blueColorLaFerrari", bodyColor.b);



        ManageCarColor();
        // Invoke resolves the method by name; in multiplayer this second pass sends the color
        // again.
        Invoke("ManageCarColor", 0.1f);

    }


    void ManageCarColor()
    {
        // Only the exact strings MultiPlayer and SinglePlayer are acted on; anything else,
        // including a missing key, changes nothing.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);


        // Copies owned by other players rely on the owner's RPC instead of local prefs.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) //Multiplayer
        {

            bodyRenderer.material.color = new Color(redColorLaFerrariPrefs, greenColorLaFerrariPrefs, blueColorLaFerrariPrefs);

            ChangeCarColor(new Vector3(redColorLaFerrariPrefs, greenColorLaFerrariPrefs, blueColorLaFerrariPrefs));

        }
        else if (single_Multi_Pref == "SinglePlayer") //Singleplayer
        {

            bodyRenderer.material.color = new Color(redColorLaFerrariPrefs, greenColorLaFerrariPrefs, blueColorLaFerrariPrefs);
        }

    }




    // Change car color.
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // Painting is skipped if no renderer was cached; relaying below still happens.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);

        // Restricting the send to the owner keeps receivers from sending the color back.
        if (photonView.isMine)
        {
            // Buffered on the server so later joiners also apply this color.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
