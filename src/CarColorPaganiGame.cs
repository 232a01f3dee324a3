/*
 * Paints the car body in play with the color saved by the CarColorPagani picker, and keeps other
 * clients in sync over Photon in multiplayer. OnEnable loads the three channels, with the
 * material's color as fallback, then calls ManageCarColor now and after 0.1 seconds. Single player
 * only paints locally. The owning client in multiplayer paints and calls ChangeCarColor, which
 * relays the color to others as a buffered RPC.
 */
using UnityEngine;

public class CarColorPaganiGame : Photon.MonoBehaviour {

    public GameObject PaganiBody;

    float redColorPaganiPrefs; //For Prefs
    float greenColorPaganiPrefs;
    float blueColorPaganiPrefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        // Cached so the RPC handler can paint and null-check it.
        bodyRenderer = PaganiBody.GetComponent<Renderer>();

        bodyColor = PaganiBody.GetComponent<Renderer>().material.color;

        redColorPaganiPrefs = PlayerPrefs.GetFloat("redColorPagani", bodyColor.r);
        greenColorPaganiPrefs = PlayerPrefs.GetFloat("greenColorPagani", bodyColor.g);
        blueColorPaganiPrefs = PlayerPrefs.GetFloat("blueColorPagani", bodyColor.b);



        ManageCarColor();
        // Called by name string, so it breaks silently if ManageCarColor is renamed.
        Invoke("ManageCarColor", 0.1f);

    }


    void ManageCarColor()
    {
        // A missing key yields an empty string, leaving the body in its material color.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);


        // Remote copies skip this branch and take their color from the owner's RPC.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) //Multiplayer
        {

            bodyRenderer.material.color = new Color(redColorPaganiPrefs, greenColorPaganiPrefs, blueColorPaganiPrefs);

            ChangeCarColor(new Vector3(redColorPaganiPrefs, greenColorPaganiPrefs, blueColorPaganiPrefs));

        }
        else if (single_Multi_Pref == "SinglePlayer") //Singleplayer
        {

            bodyRenderer.material.color = new Color(redColorPaganiPrefs, greenColorPaganiPrefs, blueColorPaganiPrefs);
        }

    }




    // Change car color.
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // Without a cached renderer, painting is skipped but the relay step is still reached.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);

        // Only the owner sends, so receivers do not relay the color again.
        if (photonView.isMine)
        {
            // OthersBuffered keeps the call so clients joining later also receive the color.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
