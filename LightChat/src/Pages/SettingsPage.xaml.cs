using System.Windows.Controls;

namespace LightChat.Pages
{
    /// <summary>
    /// Interaction logic for SettingsPage.xaml
    /// </summary>
    public partial class SettingsPage : UserControl
    {
        /// <summary>
        /// A settings page with no logic beyond loading its XAML.
        /// </summary>
        public SettingsPage()
        {
            InitializeComponent();
            // Insert code required on object creation below this point.
        }
    }
}
