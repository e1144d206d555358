using System.Windows;
using System.Windows.Controls;
using LightChat.Interface;

namespace LightChat.UI
{
    /// <summary>
    /// An entry of Home's left list: the name and the preview, the preview in bold while unread.
    /// </summary>
    public class LeftItem : UserControl, ILeftItem
    {
        public LeftItem(string jid, string name, string body, bool isNew)
        {
            JID = jid;
            StackPanel panel = new StackPanel { Margin = new Thickness(4) };
            panel.Children.Add(new TextBlock { Text = name, FontWeight = FontWeights.Bold });
            panel.Children.Add(new TextBlock { Text = body, FontWeight = isNew ? FontWeights.Bold : FontWeights.Normal });
            Content = panel;
        }

        public string JID { get; private set; }
    }
}
