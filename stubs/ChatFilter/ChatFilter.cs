// Stand-in for the chat filter package (Ash.ChatFilter) that the lobby runs over names. Until the
// multiplayer work it passes text through unchanged.
namespace Ash
{
    public static class ChatFilter
    {
        public static string Filter(string text) { return text; }
    }
}
