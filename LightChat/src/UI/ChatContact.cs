/*
 * A left-list entry for a one-to-one chat; clicking it opens a ChatRoom with that contact.
 */
using System.Windows;
using agsXMPP;

namespace LightChat.UI
{
    /// <summary>
    /// 单人会话
    /// </summary>
    public class ChatContact : LeftItem
    {
        /// <summary>
        /// Keyed by the bare JID, so "user@host/LightChat" becomes "user@host".
        /// </summary>
        public ChatContact(Jid jid, string name, string body, bool isNew = false)
            : base(jid.Bare, name, body, isNew)
        {
        }

        protected override UIElement CreateRoom()
        {
            return new ChatRoom(JID, DisplayName);
        }
    }
}
