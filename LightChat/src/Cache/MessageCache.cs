/*
 * Keeps received messages in memory in one static dictionary that any part of the program can
 * reach.
 */
using System.Collections.Generic;
using agsXMPP.protocol.client;

namespace LightChat.Cache
{
    public class MessageCache
    {
        /// <summary>
        /// 收到的消息，按发送人的bare JID
        /// </summary>
        public static Dictionary<string, List<Message>> LatestMessages = new Dictionary<string, List<Message>>();
    }
}
