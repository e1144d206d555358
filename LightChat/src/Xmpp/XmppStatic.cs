/*
 * Process-wide static state: the XMPP connection, own and selected JIDs, and conference bookmarks.
 */
using agsXMPP;
using agsXMPP.protocol.extensions.bookmarks;

namespace LightChat.Xmpp
{
    public class XmppStatic
    {
        public static XmppClientConnection xmppCon;
        public static string SelectedJID;
        public static Jid SelfJID;

        public static Conference[] Conferences;
    }
}
