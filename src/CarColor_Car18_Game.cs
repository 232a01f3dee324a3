/*
 * Applies the color saved under the Car18 keys to the in-game body and picks the mode from the
 * single_Multi_Pref preference. In SinglePlayer the color is set locally. In MultiPlayer only the
 * owner of the PhotonView sets it and sends it through the ChangeCarColor RPC, which is buffered
 * for other players.
 */
using UnityEngine;

public class CarColor_Car18_Game : Photon.MonoBehaviour
{
    public GameObject Car18Body;
    float redColorCar18Prefs;
    float greenColorCar18Prefs;
    float blueColorCar18Prefs;
    private string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        bodyRenderer = Car18Body.GetComponent<Renderer>();
        bodyColor = Car18Body.GetComponent<Renderer>().material.color;

        redColorCar18Prefs = PlayerPrefs.GetFloat("redColorCar18", bodyColor.r);
        greenColorCar18Prefs = PlayerPrefs.GetFloat("greenColorCar18", bodyColor.g);
        blueColorCar18Prefs = PlayerPrefs.GetFloat("blueColorCar18", bodyColor.b);

        ManageCarColor();

        Invoke("ManageCarColor", 0.1f);
    }

    void ManageCarColor()
    {
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");
        PhotonView photonView = PhotonView.Get(this);

        // Any other mode value, including a missing key, leaves the material unchanged. A car this
        // client does not own is colored only by the incoming RPC.
        if (single_Multi_Pref == "MultiPlayer")
        {
            if (photonView.isMine)
            { 
                //Set color to local player and all the other players
                bodyRenderer.material.color = new Color(redColorCar18Prefs, greenColorCar18Prefs, blueColorCar18Prefs);
                ChangeCarColor(new Vector3(redColorCar18Prefs, greenColorCar18Prefs, blueColorCar18Prefs));
            }
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCar18Prefs, greenColorCar18Prefs, blueColorCar18Prefs);
        }
    }

    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {
        if (bodyRenderer != null)
        {
            //Set the car colors for non local players
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }

        PhotonView photonView = PhotonView.Get(this);
        // Only the owner forwards the color. The copy that others receive runs with isMine false,
        // so it just paints and does not resend.
        if (photonView.isMine == true)
        {
            //send the RPC to all others expect yourself
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }
    }

}
