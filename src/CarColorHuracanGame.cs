/*
 * Paints the car body in play with the color saved by the CarColorHuracan picker, and in
 * multiplayer shares it over Photon. OnEnable caches the renderer, loads the three channels with
 * the material color as fallback, and runs ManageCarColor now and 0.1 seconds later.
 * ManageCarColor reads single_Multi_Pref. In single player it paints locally. On the owning client
 * in multiplayer it paints and calls ChangeCarColor, which relays the color to others as a
 * buffered RPC.
 */
using UnityEngine;

public class CarColorHuracanGame : Photon.MonoBehaviour {

   public GameObject HuracanBody;

    float redColorHuracanPrefs; //For Prefs
    float greenColorHuracanPrefs;
    float blueColorHuracanPrefs;

    string single_Multi_Pref;

    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        // Stored for reuse by ManageCarColor and the RPC handler.
        bodyRenderer = HuracanBody.GetComponent<Renderer>();

        bodyColor = HuracanBody.GetComponent<Renderer>().material.color;

        redColorHuracanPrefs = PlayerPrefs.GetFloat("redColorHuracan", bodyColor.r);
        greenColorHuracanPrefs = PlayerPrefs.GetFloat("greenColorHuracan", bodyColor.g);
        blueColorHuracanPrefs = PlayerPrefs.GetFloat("blueColorHuracan", bodyColor.b);



        ManageCarColor();
        // Found by name at call time; in multiplayer the second pass also re-sends the color.
        Invoke("ManageCarColor", 0.1f);

    }


    void ManageCarColor()
    {
        // A missing key reads as an empty string, so neither branch below runs.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);


        // Non-owned copies skip local prefs and take the owner's color from the RPC.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) //Multiplayer
        {

            bodyRenderer.material.color = new Color(redColorHuracanPrefs, greenColorHuracanPrefs, blueColorHuracanPrefs);

            ChangeCarColor(new Vector3(redColorHuracanPrefs, greenColorHuracanPrefs, blueColorHuracanPrefs));

        }
        else if (single_Multi_Pref == "SinglePlayer") //Singleplayer
        {

            bodyRenderer.material.color = new Color(redColorHuracanPrefs, greenColorHuracanPrefs, blueColorHuracanPrefs);
        }

    }




    // Change car color.
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // Painting is skipped without a cached renderer, but the relay step still runs.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);

        // Keeps receivers, which do not own the view, from relaying the color again.
        if (photonView.isMine)
        {
            // The buffered target means clients joining later also get this call.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
