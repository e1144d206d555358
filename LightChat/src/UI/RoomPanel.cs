using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using agsXMPP;
using agsXMPP.protocol.client;
using LightChat.Xmpp;

namespace LightChat.UI
{
    /// <summary>
    /// A conversation shown in a chat panel: its title, its lines and, where one can write to it,
    /// a text box with a send button.
    /// </summary>
    public class RoomPanel : UserControl
    {
        private readonly StackPanel lines = new StackPanel();
        private readonly ScrollViewer scroll;
        private readonly TextBox inputBox = new TextBox { AcceptsReturn = true, MinHeight = 48 };

        public RoomPanel(string jid, string title, bool canSend)
        {
            JID = jid;
            DockPanel root = new DockPanel();
            TextBlock header = new TextBlock { Text = title, FontSize = 16, Margin = new Thickness(4) };
            DockPanel.SetDock(header, Dock.Top);
            root.Children.Add(header);
            if (canSend)
            {
                DockPanel input = new DockPanel();
                Button send = new Button { Content = "发送", Padding = new Thickness(12, 2, 12, 2) };
                send.Click += (s, e) =>
                {
                    if (inputBox.Text.Trim() == "") return;
                    Send(inputBox.Text);
                    inputBox.Text = "";
                };
                DockPanel.SetDock(send, Dock.Right);
                input.Children.Add(send);
                input.Children.Add(inputBox);
                DockPanel.SetDock(input, Dock.Bottom);
                root.Children.Add(input);
            }
            scroll = new ScrollViewer { Content = lines, Height = 400 };
            root.Children.Add(scroll);
            Content = root;
        }

        public string JID { get; private set; }

        /// <summary>
        /// The name of the logged-in user, from the organisation.
        /// </summary>
        protected static string SelfName
        {
            get { return Config.OrgSource.GetNameByUsername(XmppStatic.SelfJID.User); }
        }

        /// <summary>
        /// Adds a line; one's own lines stand on the right.
        /// </summary>
        public void SetBodyText(string name, string body, bool isSelf)
        {
            lines.Children.Add(new TextBlock
            {
                Text = name + ": " + body,
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(4),
                HorizontalAlignment = isSelf ? HorizontalAlignment.Right : HorizontalAlignment.Left
            });
            scroll.ScrollToEnd();
        }

        /// <summary>
        /// Shows stored lines, given newest first as LoadTable returns them; msgDirection "0" marks
        /// one's own.
        /// </summary>
        protected void ShowHistory(DataRow[] rows, Func<DataRow, string> nameOf)
        {
            for (int i = rows.Length - 1; i >= 0; i--)
            {
                bool isSelf = rows[i]["msgDirection"] + "" == "0";
                SetBodyText(isSelf ? SelfName : nameOf(rows[i]), rows[i]["body"] + "", isSelf);
            }
        }

        protected virtual void Send(string text)
        {
        }

        /// <summary>
        /// Sends a message of the given type to this room's JID and stores it as sent.
        /// </summary>
        protected void SendAndStore(MessageType type, string text)
        {
            Message msg = new Message(new Jid(JID), type, text) { From = XmppStatic.SelfJID };
            XmppStatic.xmppCon.Send(msg);
            MessageParsing.SaveSendMessageToDB(msg);
        }
    }
}
