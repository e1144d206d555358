using System.Xml.Linq;
using agsXMPP;
using agsXMPP.protocol.client;
using LightChat.Dal;
using LightChat.Xmpp;

namespace LightChat.UI
{
    /// <summary>
    /// 群聊：打开时以登录名为昵称进入房间
    /// </summary>
    public class MUChatRoom : RoomPanel
    {
        public MUChatRoom(string roomJid, string text) : base(roomJid, text, true)
        {
            UIStatic.mucChatRoomWindow = this;
            // XEP-0045: the MUC element in the presence is what makes it a request to enter the room.
            Presence join = new Presence { To = new Jid(roomJid + "/" + XmppStatic.SelfJID.User) };
            join.Node.Add(new XElement(XName.Get("x", "http://jabber.org/protocol/muc")));
            XmppStatic.xmppCon.Send(join);
            // The room sends every message back to all occupants, the sender too, and that copy is
            // stored as received: the received rows are the whole conversation.
            ShowHistory(LoadTable.LoadMucMessage(roomJid, 50).Select("msgDirection = '1'"),
                row => Config.OrgSource.GetNameByUsername(new Jid(row["fromJID"] + "").Resource));
        }

        /// <summary>
        /// Sends and stores; the line is shown when the room sends it back (through Home).
        /// </summary>
        protected override void Send(string text)
        {
            SendAndStore(MessageType.groupchat, text);
        }
    }
}
