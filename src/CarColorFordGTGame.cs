/*
 * Colors the car body in play from the FordGT values saved by the picker and keeps remote clients
 * in sync over Photon. OnEnable loads the three channels, using the material color as default,
 * then calls ManageCarColor immediately and again 0.1 seconds later. The single_Multi_Pref string
 * picks the path. Single player paints locally. The owning client in multiplayer paints and calls
 * ChangeCarColor, which relays a buffered RPC to the other clients.
 */
using UnityEngine;

public class CarColorFordGTGame : Photon.MonoBehaviour {

    public GameObject FordGTBody;

    float redColorFordGTPrefs; //For Prefs
    float greenColorFordGTPrefs;
    float blueColorFordGTPrefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        // Cached so the RPC path can paint quickly and null-check it.
        bodyRenderer = FordGTBody.GetComponent<Renderer>();

        bodyColor = FordGTBody.GetComponent<Renderer>().material.color;

        redColorFordGTPrefs = PlayerPrefs.GetFloat("redColorFordGT", bodyColor.r);
        greenColorFordGTPrefs = PlayerPrefs.GetFloat("greenColorFordGT", bodyColor.g);
        blueColorFordGTPrefs = PlayerPrefs.GetFloat("blueColorFordGT", bodyColor.b);



        ManageCarColor();
        // Invoke calls by name, so the string must stay in step with the method name.
        Invoke("ManageCarColor", 0.1f);

    }


    void ManageCarColor()
    {
        // An empty or unknown value falls through both branches and leaves the material color as
        // it was.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);


        // Cars owned by others are left to the RPC sent by their owner.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) //Multiplayer
        {

            bodyRenderer.material.color = new Color(redColorFordGTPrefs, greenColorFordGTPrefs, blueColorFordGTPrefs);

            ChangeCarColor(new Vector3(redColorFordGTPrefs, greenColorFordGTPrefs, blueColorFordGTPrefs));

        }
        else if (single_Multi_Pref == "SinglePlayer") //Singleplayer
        {

            bodyRenderer.material.color = new Color(redColorFordGTPrefs, greenColorFordGTPrefs, blueColorFordGTPrefs);
        }

    }




    // Change car color.
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // If no renderer is cached, painting is skipped but the relay check still runs.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);

        // Only the owner sends, so receivers applying the color do not send it back.
        if (photonView.isMine)
        {
            // Buffered so players who join after this call also receive the color.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }
}
