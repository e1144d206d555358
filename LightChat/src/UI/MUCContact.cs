/*
 * A left-list entry for a group chat; clicking it opens a room, and opening the room sends the
 * request to join it.
 */
using System.Windows;

namespace LightChat.UI
{
    /// <summary>
    /// 群聊会话
    /// </summary>
    public class MUCContact : LeftItem
    {
        public MUCContact(string bareJid, string name, string body, bool isNew = false)
            : base(bareJid, name, body, isNew)
        {
        }

        protected override UIElement CreateRoom()
        {
            return new MUChatRoom(JID, DisplayName);
        }
    }
}
