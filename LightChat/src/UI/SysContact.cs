/*
 * A left-list entry for a system message. It is never shown in bold, and clicking it shows that
 * single message.
 */
using System.Windows;

namespace LightChat.UI
{
    /// <summary>
    /// 系统消息
    /// </summary>
    public class SysContact : LeftItem
    {
        public SysContact(string jid, string name, string body)
            : base(jid, name, body, false)
        {
        }

        protected override UIElement CreateRoom()
        {
            return new SysChatRoom(JID, Body);
        }
    }
}
