using agsXMPP;
using agsXMPP.protocol.client;
using LightChat.Dal;
using LightChat.Utils;
using LightChat.Xmpp;

namespace LightChat.UI
{
    /// <summary>
    /// 单人聊天
    /// </summary>
    public class ChatRoom : RoomPanel
    {
        public ChatRoom(string jid, string name) : base(jid, name, true)
        {
            UIStatic.chatRoomWindow = this;
            ShowHistory(LoadTable.LoadMessage(jid, 50).Select(), row => UserUtils.GetNameByFullJID(row["fromJID"] + ""));
        }

        protected override void Send(string text)
        {
            Message msg = new Message(new Jid(JID), MessageType.chat, text) { From = XmppStatic.SelfJID };
            XmppStatic.xmppCon.Send(msg);
            MessageParsing.SaveSendMessageToDB(msg);
            SetBodyText(SelfName, text, true);
        }
    }
}
