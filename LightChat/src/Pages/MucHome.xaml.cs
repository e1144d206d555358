using System.Windows;
using System.Windows.Controls;
using agsXMPP.protocol.extensions.bookmarks;
using LightChat.UI;
using LightChat.Xmpp;

namespace LightChat.Pages
{
    /// <summary>
    /// 群聊：书签中的房间（登录后读取），选中即进入
    /// </summary>
    public partial class MucHome : UserControl
    {
        public MucHome()
        {
            InitializeComponent();
        }

        private void MucHome_Loaded(object sender, RoutedEventArgs e)
        {
            // The bookmarks arrive after login, so the list is read each time the page is shown.
            RoomListBox.ItemsSource = XmppStatic.Conferences;
        }

        private void RoomListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Conference conference = RoomListBox.SelectedItem as Conference;
            if (conference == null) return;
            XmppStatic.SelectedJID = conference.Jid.Bare;
            RoomHost.Content = new MUChatRoom(conference.Jid.Bare, conference.Name);
        }
    }
}
