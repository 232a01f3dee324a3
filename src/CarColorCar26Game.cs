using UnityEngine;

/// <summary>
/// Applies this car's saved tint in a race. In multiplayer the owner also sends it to the other
/// clients.
/// </summary>
public class CarColorCar26Game : Photon.MonoBehaviour
{


    //GameObject for get the body
    public GameObject Car26Body;

    //store the body's color   
    private float redColorCar26Prefs;
    private float greenColorCar26Prefs;
    private float blueColorCar26Prefs;

    //store the single or multiplayer mode
    private string single_Multi_Pref;

    //for get the body
    private Renderer bodyRenderer;


    //store the body colors
    private Color bodyColor;



    // OnEnable is called when the object becomes enabled
    void OnEnable()
    {
        //for get the body
        bodyRenderer = Car26Body.GetComponent<Renderer>();

        //get the material color
        bodyColor = Car26Body.GetComponent<Renderer>().material.color;

        //for get the prefs red, green and blue color, set the values to current material color
        redColorCar26Prefs = PlayerPrefs.GetFloat("redColorCar26", bodyColor.r);
        // These are the same keys the colour menu writes. A missing key falls back to the
        // material's current channel.
        greenColorCar26Prefs = PlayerPrefs.GetFloat("greenColorCar26", bodyColor.g);
        blueColorCar26Prefs = PlayerPrefs.GetFloat("blueColorCar26", bodyColor.b);

        ManageCarColor();
        // Runs the same logic again 0.1 seconds later. In multiplayer this sends a second buffered
        // RPC.
        this.Invoke("ManageCarColor", 0.1f);
    }


    void ManageCarColor()
    {
        //get the single or multiplayer mode for can change the color between network or local player
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");

        //reference to this photonview
        PhotonView photonView = PhotonView.Get(this);



        // Only the owner applies and sends the colour in multiplayer. Any other mode string,
        // including an empty one when nothing is saved, leaves the colour unchanged.
        if (single_Multi_Pref == "MultiPlayer" && photonView.isMine)
        {
            //for set body color
            bodyRenderer.material.color = new Color(redColorCar26Prefs, greenColorCar26Prefs, blueColorCar26Prefs);


            //for set the color latest color from prefs to other clients in the network
            ChangeCarColor(new Vector3(redColorCar26Prefs, greenColorCar26Prefs, blueColorCar26Prefs));
        }

        else if (single_Multi_Pref == "SinglePlayer")
        {
            //for set body color
            bodyRenderer.material.color = new Color(redColorCar26Prefs, greenColorCar26Prefs, blueColorCar26Prefs);
        }
    }

    //RPC for set car color between network players
    [PunRPC]
    void ChangeCarColor(Vector3 color)
    {

        // Guards against a call that arrives before OnEnable has set the renderer.
        if (bodyRenderer != null)
        {
            bodyRenderer.material.color = new Color(color.x, color.y, color.z);
        }


        PhotonView photonView = PhotonView.Get(this);
        // Only the owner relays. Receivers are not owners, so the RPC never echoes back.
        if (photonView.isMine)
        {
            // OthersBuffered keeps the call on the server, so players who join later also receive
            // the colour.
            photonView.RPC("ChangeCarColor", PhotonTargets.OthersBuffered, color);
        }

    }

}
