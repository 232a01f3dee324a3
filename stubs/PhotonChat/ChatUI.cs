// Stand-in for the chat window package (PhotonChatUI.ChatUI): the root component of the chat
// window, whose children hold its input fields.
namespace PhotonChatUI
{
    public class ChatUI : UnityEngine.MonoBehaviour { }
}
