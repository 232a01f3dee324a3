/*
 * Recolors car 4's in-game body from the channels saved by the CarColor_Car_4 menu. After loading
 * them, using the material color as fallback, OnEnable calls ManageCarColor immediately and again
 * after 0.1 s. Single-player only tints locally. In multiplayer the owner tints and relays the
 * color to other clients through a buffered RPC.
 */
using UnityEngine;

public class CarColor_Car_4_Game : Photon.MonoBehaviour
{
    public GameObject Car_4Body;

    float redColorCar_4Prefs;
    float greenColorCar_4Prefs;
    float blueColorCar_4Prefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        bodyRenderer = Car_4Body.GetComponent<Renderer>();
        bodyColor = Car_4Body.GetComponent<Renderer>().material.color;

        redColorCar_4Prefs = PlayerPrefs.GetFloat("redColorCar_4", bodyColor.r);
        greenColorCar_4Prefs = PlayerPrefs.GetFloat("greenColorCar_4", bodyColor.g);
        blueColorCar_4Prefs = PlayerPrefs.GetFloat("blueColorCar_4", bodyColor.b);

        ManageCarColor();
        // The delayed call is found by name, so the string must match the method name.
        Invoke("ManageCarColor", 0.1f); // I need invoke "SinglePlayer" is not showing truck tractor color if not
    }

    void ManageCarColor()
    {
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");

        // I have to change color using PhotonView because of "SBP_ControllWeelsSpheres" is getting the photonView info
        PhotonView myPhotonView = PhotonView.Get(this);

        // Only the owner's copy acts in multiplayer; a remote copy's local prefs are ignored and
        // its color comes from the RPC instead.
        if (single_Multi_Pref == "MultiPlayer" && myPhotonView.isMine)
        {
            bodyRenderer.material.color = new Color(redColorCar_4Prefs, greenColorCar_4Prefs, blueColorCar_4Prefs);
            ChangeCarColor(new Vector3(redColorCar_4Prefs, greenColorCar_4Prefs, blueColorCar_4Prefs));
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCar_4Prefs, greenColorCar_4Prefs, blueColorCar_4Prefs);
        }//If
    }//ManageCarColor

    
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }//If

        PhotonView myView = PhotonView.Get(this);
        // The ownership check keeps receiving clients from re-sending the RPC, which would loop;
        // each owner call adds one more buffered message.
        if (myView.isMine)
        {
            myView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }

    }//ChangeCarColor
}
