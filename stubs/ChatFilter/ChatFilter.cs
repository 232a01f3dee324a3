// Stand-in for the chat filter package (Ash.ChatFilter) that the lobby runs over the player and
// room names: it masks a small list of offensive words, whatever their case, with asterisks.
using System.Text.RegularExpressions;

namespace Ash
{
    public static class ChatFilter
    {
        static readonly Regex offensive = new Regex(@"\b(fuck|shit|bitch|bastard|asshole|cunt|dick|piss|crap)\b", RegexOptions.IgnoreCase);

        public static string Filter(string text)
        {
            return offensive.Replace(text, m => new string('*', m.Length));
        }
    }
}
