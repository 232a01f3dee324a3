/*
 * Applies the Enzo color chosen in the CarColorEnzo picker to the car in play, and in multiplayer
 * sends it to the other clients. OnEnable reads the saved channels, defaulting to the material
 * color, and calls ManageCarColor now and after 0.1 seconds via Invoke. ManageCarColor paints
 * locally in single player. For the owned car in multiplayer, it also calls ChangeCarColor, which
 * paints and relays a buffered Photon RPC to others.
 */
using UnityEngine;

public class CarColorEnzoGame : Photon.MonoBehaviour {

    public GameObject EnzoBody;

    float redColorEnzoPrefs; //For Prefs
    float greenColorEnzoPrefs;
    float blueColorEnzoPrefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        // Kept so ManageCarColor and ChangeCarColor paint without looking the renderer up again.
        bodyRenderer = EnzoBody.GetComponent<Renderer>();

        bodyColor = EnzoBody.GetComponent<Renderer>().material.color;

        redColorEnzoPrefs = PlayerPrefs.GetFloat("redColorEnzo", bodyColor.r);
        greenColorEnzoPrefs = PlayerPrefs.GetFloat("greenColorEnzo", bodyColor.g);
        blueColorEnzoPrefs = PlayerPrefs.GetFloat("blueColorEnzo", bodyColor.b);



        ManageCarColor();
        // The delayed call is found by name; in multiplayer it paints and sends the color a second
        // time.
        Invoke("ManageCarColor", 0.1f);

    }


    void ManageCarColor()
    {
        // Only the exact strings MultiPlayer and SinglePlayer are acted on; any other value,
        // including a missing key, leaves the color alone.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);


        // Remote copies skip this branch and wait for the owner's RPC instead of using local
        // prefs.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) //Multiplayer
        {

            bodyRenderer.material.color = new Color(redColorEnzoPrefs, greenColorEnzoPrefs, blueColorEnzoPrefs);

            ChangeCarColor(new Vector3(redColorEnzoPrefs, greenColorEnzoPrefs, blueColorEnzoPrefs));

        }
        else if (single_Multi_Pref == "SinglePlayer") //Singleplayer
        {

            bodyRenderer.material.color = new Color(redColorEnzoPrefs, greenColorEnzoPrefs, blueColorEnzoPrefs);
        }

    }




    // Change car color.
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // Guards the case where no renderer has been cached; relaying below still happens.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);

        // Receivers are not owners, which stops them from re-sending the color.
        if (photonView.isMine)
        {
            // OthersBuffered stores the call so clients joining later also apply this color.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
