using UnityEngine;

/// <summary>
/// Applies this car's saved tint in a race. In multiplayer the owner also sends it to the other
/// clients.
/// </summary>
public class CarColorCar48Game : Photon.MonoBehaviour
{


    //GameObject for get the body
    public GameObject Car48Body;

    //store the body's color   
    private float redColorCar48Prefs;
    private float greenColorCar48Prefs;
    private float blueColorCar48Prefs;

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
        bodyRenderer = Car48Body.GetComponent<Renderer>();

        //get the material color
        bodyColor = Car48Body.GetComponent<Renderer>().material.color;

        //for get the prefs red, green and blue color, set the values to current material color
        redColorCar48Prefs = PlayerPrefs.GetFloat("redColorCar48", bodyColor.r);
        // These are the same keys the colour menu writes. A missing key falls back to the
        // material's current channel.
        greenColorCar48Prefs = PlayerPrefs.GetFloat("greenColorCar48", bodyColor.g);
        blueColorCar48Prefs = PlayerPrefs.GetFloat("blueColorCar48", bodyColor.b);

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
            bodyRenderer.material.color = new Color(redColorCar48Prefs, greenColorCar48Prefs, blueColorCar48Prefs);


            //for set the color latest color from prefs to other clients in the network
            ChangeCarColor(new Vector3(redColorCar48Prefs, greenColorCar48Prefs, blueColorCar48Prefs));
        }

        else if (single_Multi_Pref == "SinglePlayer")
        {
            //for set body color
            bodyRenderer.material.color = new Color(redColorCar48Prefs, greenColorCar48Prefs, blueColorCar48Prefs);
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
