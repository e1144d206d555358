using System.Windows;
using System.Windows.Controls;
using LightChat.DataBound;

namespace LightChat.Pages
{
    /// <summary>
    /// 系统消息，最新的在前
    /// </summary>
    public partial class SysHome : UserControl
    {
        public SysHome()
        {
            InitializeComponent();
        }

        private void SysHome_Loaded(object sender, RoutedEventArgs e)
        {
            // Read each time the page is shown, so messages received meanwhile are listed.
            SysMessageListView.ItemsSource = SysMessages.GetSysMessages().DefaultView;
        }
    }
}
