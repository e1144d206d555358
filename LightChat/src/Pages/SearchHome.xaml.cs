/*
 * On each click, searches the stored messages for the text in the search box, passing 100 as the
 * result limit.
 */
using System.Windows;
using System.Windows.Controls;
using LightChat.Utils;

namespace LightChat.Pages
{
    /// <summary>
    /// 消息搜索：所有会话
    /// </summary>
    public partial class SearchHome : UserControl
    {
        public SearchHome()
        {
            InitializeComponent();
        }

        private void SearchButton_Click(object sender, RoutedEventArgs e)
        {
            // Null extra information applies no per-conversation filter.
            ResultListView.ItemsSource = SearchUtil.DoSearch(tbxSearch.Text, 100, null);
        }
    }
}
