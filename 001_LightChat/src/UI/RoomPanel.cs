using System.Windows;
using System.Windows.Controls;

namespace LightChat.UI
{
    /// <summary>
    /// A conversation shown in Home's chat panel: its title and its lines.
    /// </summary>
    public class RoomPanel : UserControl
    {
        protected readonly DockPanel Root = new DockPanel();
        private readonly StackPanel lines = new StackPanel();
        private readonly ScrollViewer scroll;

        public RoomPanel(string jid, string title)
        {
            JID = jid;
            TextBlock header = new TextBlock { Text = title, FontSize = 16, Margin = new Thickness(4) };
            DockPanel.SetDock(header, Dock.Top);
            Root.Children.Add(header);
            scroll = new ScrollViewer { Content = lines, Height = 400 };
            Root.Children.Add(scroll);
            Content = Root;
        }

        public string JID { get; private set; }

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
    }
}
