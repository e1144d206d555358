/*
 * Each test starts from a copy of the demo database made by TestDb.Demo. The tests save settings
 * and messages through CreateSaveTable and MessageParsing, then check what LoadTable, SearchUtil
 * and the name lookups read back.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using agsXMPP;
using agsXMPP.protocol.client;
using LightChat.Dal;
using LightChat.Utils;
using LightChat.Xmpp;
using Xunit;

namespace LightChat.Tests
{
    public class LightChatTests
    {
        [Fact]
        public void InitDbThenSettingsAreSavedAndLoaded()
        {
            TestDb.Demo();
            Assert.Empty(LoadTable.LoadSettings().Rows);
            Assert.Empty(LoadTable.LoadSysMessage().Rows);

            // The asserted values show that the third argument decides whether the password is
            // kept: with false the stored Password is empty and RememberPSW is "false", while the
            // fourth argument gives Automatic "true".
            CreateSaveTable.SaveSettingsDB("alice", "secret", false, true);
            DataRow row = LoadTable.LoadSettings().Rows[0];
            Assert.Equal("alice", row["Jid"]);
            Assert.Equal("", row["Password"]);
            Assert.Equal("true", row["Automatic"]);
            Assert.Equal("false", row["RememberPSW"]);

            // A second save updates the one row.
            CreateSaveTable.SaveSettingsDB("bob", "secret", true, false);
            DataTable settings = LoadTable.LoadSettings();
            Assert.Single(settings.Rows);
            Assert.Equal("bob", settings.Rows[0]["Jid"]);
            // The second save passed true as the third argument, so this time the password is
            // kept.
            Assert.Equal("secret", settings.Rows[0]["Password"]);
        }

        /// <summary>
        /// Builds a message as if it had arrived: addressed to alice's full JID, with From set to
        /// the sender.
        /// </summary>
        private static Message Received(string from, MessageType type, string body)
        {
            Message msg = new Message(new Jid("alice@localhost/LightChat"), type, body);
            msg.From = new Jid(from);
            return msg;
        }

        /// <summary>
        /// Stores four messages: a chat received from bob, a chat sent to bob, a groupchat received
        /// with the flag true, and a normal message from the bare server domain.
        /// </summary>
        private static void StoreConversation()
        {
            TestDb.Demo();
            MessageParsing.SaveReceiveMessageToDB(Received("bob@localhost/pc", MessageType.chat, "hello alice"), false);
            MessageParsing.SaveSendMessageToDB(new Message(new Jid("bob@localhost"), MessageType.chat, "hi bob") { From = new Jid("alice@localhost/LightChat") });
            MessageParsing.SaveReceiveMessageToDB(Received("room@conference.localhost/bob", MessageType.groupchat, "hello room"), true);
            MessageParsing.SaveReceiveMessageToDB(Received("localhost", MessageType.normal, "server notice"), false);
        }

        [Fact]
        public void StoredMessagesAreLoadedByConversation()
        {
            StoreConversation();

            // Asking by the bare JID returns both the sent message, addressed to bob@localhost,
            // and the received one from bob@localhost/pc. The later-saved message comes first, and
            // msgDirection is "0" for sent and "1" for received.
            DataTable chat = LoadTable.LoadMessage("bob@localhost", 10);
            Assert.Equal(new[] { "hi bob", "hello alice" }, chat.Rows.Cast<DataRow>().Select(r => r["body"]));
            Assert.Equal(new[] { "0", "1" }, chat.Rows.Cast<DataRow>().Select(r => r["msgDirection"]));
            Assert.Equal("bob@localhost/pc", chat.Rows[1]["fromJID"]);

            DataTable room = LoadTable.LoadMucMessage("room@conference.localhost", 10);
            Assert.Equal("hello room", Assert.Single(room.Rows.Cast<DataRow>())["body"]);

            DataTable groups = LoadTable.LoadMessageGroup(300);
            // ToDictionary throws on a repeated key, so this line also checks that each sender
            // appears in only one group row.
            Dictionary<string, string> types = groups.Rows.Cast<DataRow>().ToDictionary(r => (string)r["fromJID"], r => (string)r["msgType"]);
            Assert.Equal("chat", types["bob@localhost/pc"]);
            Assert.Equal("groupchat", types["room@conference.localhost/bob"]);
            Assert.Equal("normal", types["localhost"]);

            // Only the normal message from the bare domain counts as a system message.
            Assert.Equal("server notice", Assert.Single(LoadTable.LoadSysMessage().Rows.Cast<DataRow>())["body"]);
        }

        [Fact]
        public void SearchMarksTheWordInStoredMessages()
        {
            StoreConversation();
            List<DataRowView> found = SearchUtil.DoSearch("room", 10, null).Cast<DataRowView>().ToList();
            // The matched word comes back wrapped in [u][b] and [/b][/u] inside the body.
            Assert.Equal("hello [u][b]room[/b][/u]", Assert.Single(found)["body"]);
            Assert.Empty(SearchUtil.DoSearch("nowhere", 10, null).Cast<object>());
            // extraInfo keeps the search to one conversation.
            Assert.Single(SearchUtil.DoSearch("hello", 10, "bob@localhost").Cast<object>());
            // Without extraInfo, "hello" matches both the chat body and the groupchat body.
            Assert.Equal(2, SearchUtil.DoSearch("hello", 10, null).Cast<object>().Count());
        }

        [Fact]
        public void NamesComeFromTheOrganisation()
        {
            TestDb.Demo();
            // The demo organisation maps the username to this name, and the full-JID lookup
            // reaches it through the bare JID.
            Assert.Equal("张刚", Config.OrgSource.GetNameByUsername("zhanggang"));
            Assert.Equal("zhanggang@localhost", UserUtils.GetBareJID("zhanggang@localhost/pc"));
            Assert.Equal("张刚", UserUtils.GetNameByFullJID("zhanggang@localhost/pc"));
        }
    }
}
