/*
 * Sets up a player's two floating name labels once at start. In multiplayer mode both show the
 * owning network player's nickname, and the near-player label is hidden on the local player's own
 * object; single-player mode hides both and disables the component. The map label's character size
 * then depends on the active scene's build index.
 */
using UnityEngine;

public class Nametag : Photon.MonoBehaviour 
{
    private int buildIndexInt = 3;
    public TextMesh ownerNameMap;
    public TextMesh playerNickName;
    private string single_Multi_Pref;

    private void Start()
    {
        single_Multi_Pref = PlayerPrefs.GetString("single_Multi_Pref");

        if (single_Multi_Pref == "MultiPlayer")
        {
            ownerNameMap.text = photonView.owner.NickName;

            if (!photonView.isMine)
            {
                playerNickName.text = photonView.owner.NickName;
            }
            else
            {
                playerNickName.gameObject.SetActive(false);
            }
        }
        else if (single_Multi_Pref == "SinglePlayer")
        {
            ownerNameMap.gameObject.SetActive(false);
            playerNickName.gameObject.SetActive(false);
            enabled = false;
        }

        // Even in multiplayer mode, a client whose peer is only created and not yet connected
        // hides the near-player label.
        if (PhotonNetwork.connectionStateDetailed == ClientState.PeerCreated)
        {
            playerNickName.gameObject.SetActive(false);
        }

        buildIndexInt = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex;

        // Build indices 3, 4 and 5 give sizes 25, 50 and 20; any other index keeps the size set on
        // the prefab.
        if (buildIndexInt == 3)
        {
            ownerNameMap.characterSize = 25f;
            return;
        }
        
        if (buildIndexInt == 4)
        {
            ownerNameMap.characterSize = 50f;
            return;
        }
        
        if (buildIndexInt == 5)
        {
            ownerNameMap.characterSize = 20f;
        }
    }
}
