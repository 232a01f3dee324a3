/*
 * Applies the color saved under the CarPolice keys to the in-game body and picks the mode from the
 * single_Multi_Pref preference. In SinglePlayer the color is set locally. In MultiPlayer only the
 * owner of the PhotonView found by PhotonView.Get sets it and sends it through the ChangeCarColor
 * RPC, which is buffered for other players.
 */
using UnityEngine;

public class CarColor_CarPoliceGame : MonoBehaviour
{
    public GameObject CarPoliceBody;
    float redColorCarPolicePrefs;
    float greenColorCarPolicePrefs;
    float blueColorCarPolicePrefs;
    private string single_Multi_Pref;
    Renderer bodyRenderer;
    Color bodyColor;

    void OnEnable()
    {
        bodyRenderer = CarPoliceBody.GetComponent<Renderer>();
        bodyColor = CarPoliceBody.GetComponent<Renderer>().material.color;

        redColorCarPolicePrefs = PlayerPrefs.GetFloat("redColorCarPolice", bodyColor.r);
        greenColorCarPolicePrefs = PlayerPrefs.GetFloat("greenColorCarPolice", bodyColor.g);
        blueColorCarPolicePrefs = PlayerPrefs.GetFloat("blueColorCarPolice", bodyColor.b);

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
                bodyRenderer.material.color = new Color(redColorCarPolicePrefs, greenColorCarPolicePrefs, blueColorCarPolicePrefs);
                ChangeCarColor(new Vector3(redColorCarPolicePrefs, greenColorCarPolicePrefs, blueColorCarPolicePrefs));
            }
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            bodyRenderer.material.color = new Color(redColorCarPolicePrefs, greenColorCarPolicePrefs, blueColorCarPolicePrefs);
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
