/*
 * Applies car 6's saved color during play, locally in single-player and through Photon in
 * multiplayer. OnEnable caches the renderer, loads the channels with the material color as
 * fallback, and calls ManageCarColor now and after 0.1 s. In multiplayer only the owning client
 * tints its body and broadcasts a buffered RPC carrying the color as a Vector3.
 */
using UnityEngine;

public class CarColor_Car_6_Game : Photon.MonoBehaviour
{
    public GameObject Car_6Body;

    float redColorCar_6Prefs;
    float greenColorCar_6Prefs;
    float blueColorCar_6Prefs;

    string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        bodyRenderer = Car_6Body.GetComponent<Renderer>();
        bodyColor = Car_6Body.GetComponent<Renderer>().material.color;

        redColorCar_6Prefs = PlayerPrefs.GetFloat("redColorCar_6", bodyColor.r);
        greenColorCar_6Prefs = PlayerPrefs.GetFloat("greenColorCar_6", bodyColor.g);
        blueColorCar_6Prefs = PlayerPrefs.GetFloat("blueColorCar_6", bodyColor.b);

        ManageCarColor();
        // The string passed to Invoke must stay equal to the method name.
        Invoke("ManageCarColor", 0.1f); // I need invoke "SinglePlayer" is not showing truck tractor color if not
    }

    void ManageCarColor()
    {
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");

        // I have to change color using PhotonView because of "SBP_ControllWeelsSpheres" is getting the photonView info
        PhotonView myPhotonView = PhotonView.Get(this);

        // Non-owned views do nothing here and rely on the owner's RPC for their color.
        if (single_Multi_Pref == "MultiPlayer" && myPhotonView.isMine)
        {
            bodyRenderer.material.color = new Color(redColorCar_6Prefs, greenColorCar_6Prefs, blueColorCar_6Prefs);
            ChangeCarColor(new Vector3(redColorCar_6Prefs, greenColorCar_6Prefs, blueColorCar_6Prefs));
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCar_6Prefs, greenColorCar_6Prefs, blueColorCar_6Prefs);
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
        if (myView.isMine)
        {
            // Because isMine is false on receivers, they apply the color without relaying it, so
            // there is no loop.
            myView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }

    }//ChangeCarColor
}
