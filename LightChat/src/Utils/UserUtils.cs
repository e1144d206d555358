/*
 * Helpers that split XMPP-style JID strings and look up display names through Config.OrgSource.
 */
namespace LightChat.Utils
{
    public class UserUtils
    {
        public static string GetNameByUsername(string username)
        {
            return Config.OrgSource.GetNameByUsername(username);
        }

        public static string GetNameByFullJID(string fullJid)
        {
            // Uses the part before the first '@'; without one, IndexOf gives -1 and Substring
            // throws.
            return Config.OrgSource.GetNameByUsername(fullJid.Substring(0, fullJid.IndexOf('@')));
        }

        public static string GetBareJID(string fullJid)
        {
            return fullJid.Substring(0, fullJid.IndexOf('/'));
        }

        public static string GetResourceByFullJID(string fullJid)
        {
            // Keeps the slash, so "a@b/pc" yields "/pc", while GetBareJID yields "a@b".
            return fullJid.Substring(fullJid.IndexOf('/'));
        }
    }
}
