/*
 * Holds the program's settings as static fields that the rest of the program reads: the XMPP host,
 * connection switches, and the organisation and search sources. Domain is computed from Server
 * only when the class first loads, so a later change to Server leaves Domain unchanged. For
 * example, the user name "user" with the defaults gives "user@localhost/LightChat".
 */
using LightChat.Interface;
using LightChat.Utils;
using OrgDataSource;

namespace LightChat
{
    /// <summary>
    /// 程序设置
    /// </summary>
    public class Config
    {
        /// <summary>
        /// XMPP服务器（主机名）
        /// </summary>
        public static string Server = "localhost";
        /// <summary>
        /// "@" + XMPP域，用户名 + Domain + "/" + ResourceName 即完整的JID
        /// </summary>
        public static string Domain = "@" + Server;
        /// <summary>
        /// This is the part after the slash in the full JID, so it is what tells the program's own
        /// session apart from the user's other sessions.
        /// </summary>
        public static string ResourceName = "LightChat";
        public static bool IsCheckPresence = true;
        public static bool IsDebug = false;
        public static bool AutoAgents = true;
        public static bool AutoPresence = true;
        public static bool AutoRoster = true;
        public static bool AutoResolveConnectServer = false;
        public static string Version = "1.0";
        /// <summary>
        /// 组织结构的数据源
        /// </summary>
        public static IDataSource OrgSource = new DbDataSource();
        /// <summary>
        /// 消息搜索
        /// </summary>
        public static IResultsProvider SearchSource = new MessageResultsProvider();
    }
}
