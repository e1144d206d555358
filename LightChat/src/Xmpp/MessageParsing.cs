/*
 * Stores chat messages through InsertTable.SaveMessage, tagging received ones "1" and sent ones
 * "0"; sent messages always pass false for the read flag.
 */
using agsXMPP.protocol.client;
using LightChat.Dal;

namespace LightChat.Xmpp
{
    public class MessageParsing
    {
        public static void SaveReceiveMessageToDB(Message msg, bool isRead)
        {
            InsertTable.SaveMessage(msg, isRead, "1");
        }

        public static void SaveSendMessageToDB(Message msg)
        {
            InsertTable.SaveMessage(msg, false, "0");
        }
    }
}
