/*
 * Opens a one-to-one conversation showing its last 50 stored lines. Each line the user sends is
 * shown at once.
 */
using agsXMPP.protocol.client;
using LightChat.Dal;
using LightChat.Utils;

namespace LightChat.UI
{
    /// <summary>
    /// 单人聊天
    /// </summary>
    public class ChatRoom : RoomPanel
    {
        public ChatRoom(string jid, string name) : base(jid, name, true)
        {
            // Registers this room as the open chat room so that other classes can reach it.
            UIStatic.chatRoomWindow = this;
            // Other people's names are looked up from each row's full sender JID.
            ShowHistory(LoadTable.LoadMessage(jid, 50).Select(), row => UserUtils.GetNameByFullJID(row["fromJID"] + ""));
        }

        protected override void Send(string text)
        {
            SendAndStore(MessageType.chat, text);
            SetBodyText(SelfName, text, true);
        }
    }
}
