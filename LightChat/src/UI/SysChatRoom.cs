/*
 * Shows one system message, read-only, with its JID as both the title and the sender.
 */
namespace LightChat.UI
{
    /// <summary>
    /// 系统消息
    /// </summary>
    public class SysChatRoom : RoomPanel
    {
        public SysChatRoom(string jid, string body) : base(jid, jid, false)
        {
            SetBodyText(jid, body, false);
        }
    }
}
