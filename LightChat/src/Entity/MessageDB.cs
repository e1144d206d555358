/*
 * A plain holder for one stored message's sender JID, body text and message type.
 */
namespace LightChat.Entity
{
    /// <summary>
    /// 一行消息（LoadTable.LoadMessageGroup的列）
    /// </summary>
    public class MessageDB
    {
        public string fromJID { get; set; }
        public string body { get; set; }
        public string msgType { get; set; }
    }
}
