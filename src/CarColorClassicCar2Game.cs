/*
 * Paints a car body in play with the color saved by the CarColorClassicCar2 picker and, in
 * multiplayer, shares it through a Photon RPC. OnEnable loads the three channels, defaulting to
 * the material's own color, then runs ManageCarColor at once and again 0.1 seconds later. In
 * single player it only paints locally. In multiplayer the owning client paints and calls
 * ChangeCarColor, which sends the color to the other clients, buffered so later joiners also
 * receive it.
 */
using UnityEngine;

public class CarColorClassicCar2Game : Photon.MonoBehaviour {

    public GameObject ClassicCar2Body;

    float redColorClassicCar2Prefs; //For Prefs
    float greenColorClassicCar2Prefs;
    float blueColorClassicCar2Prefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        // Cached for ChangeCarColor, which checks it for null when running as an RPC.
        bodyRenderer = ClassicCar2Body.GetComponent<Renderer>();

        bodyColor = ClassicCar2Body.GetComponent<Renderer>().material.color;

        redColorClassicCar2Prefs = PlayerPrefs.GetFloat("redColorClassicCar2", bodyColor.r);
        greenColorClassicCar2Prefs = PlayerPrefs.GetFloat("greenColorClassicCar2", bodyColor.g);
        blueColorClassicCar2Prefs = PlayerPrefs.GetFloat("blueColorClassicCar2", bodyColor.b);



        ManageCarColor();
        // Invoke finds the method by its name string, so renaming ManageCarColor silently drops
        // this second pass.
        Invoke("ManageCarColor", 0.1f);

    }


    void ManageCarColor()
    {
        // GetString returns an empty string for a missing key; then neither branch matches and the
        // body keeps its material color.
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);


        // A copy owned by another client matches neither branch, so its color comes only from the
        // owner's ChangeCarColor RPC.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine) //Multiplayer
        {

            bodyRenderer.material.color = new Color(redColorClassicCar2Prefs, greenColorClassicCar2Prefs, blueColorClassicCar2Prefs);

            ChangeCarColor(new Vector3(redColorClassicCar2Prefs, greenColorClassicCar2Prefs, blueColorClassicCar2Prefs));

        }
        else if (single_Multi_Pref == "SinglePlayer") //Singleplayer
        {

            bodyRenderer.material.color = new Color(redColorClassicCar2Prefs, greenColorClassicCar2Prefs, blueColorClassicCar2Prefs);
        }

    }




    // Change car color.
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // With no cached renderer, painting is skipped but the relay step below still runs.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);

        // Only the owner relays; receivers have isMine false, so the call does not bounce back.
        if (photonView.isMine)
        {
            // The name string must match this method; each multiplayer ManageCarColor pass sends
            // one buffered call.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }


}
