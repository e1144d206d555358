using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using LightChat.Interface;
using LightChat.Xmpp;

namespace LightChat.UI
{
    /// <summary>
    /// An entry of Home's left list: the name and the preview, the preview in bold while unread.
    /// A click selects its JID and opens its room in Home's chat panel.
    /// </summary>
    public abstract class LeftItem : UserControl, ILeftItem
    {
        protected LeftItem(string jid, string name, string body, bool isNew)
        {
            JID = jid;
            DisplayName = name;
            Body = body;
            Background = Brushes.Transparent;
            StackPanel panel = new StackPanel { Margin = new Thickness(4) };
            panel.Children.Add(new TextBlock { Text = name, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock { Text = body, FontWeight = isNew ? FontWeights.Bold : FontWeights.Normal });
            Content = panel;
            MouseLeftButtonUp += (s, e) =>
            {
                XmppStatic.SelectedJID = JID;
                UIStatic.mainHome.SetChatPanelUI(CreateRoom());
            };
        }

        public string JID { get; private set; }
        protected string DisplayName { get; private set; }
        protected string Body { get; private set; }

        protected abstract UIElement CreateRoom();
    }
}
