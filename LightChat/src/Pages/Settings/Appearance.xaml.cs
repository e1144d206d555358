using System.Windows.Controls;

namespace LightChat.Pages.Settings
{
    /// <summary>
    /// Interaction logic for Appearance.xaml
    /// </summary>
    public partial class Appearance
    {
        public Appearance()
        {
            InitializeComponent();
            // Each page instance gets its own view model.
            this.DataContext = new AppearanceViewModel();
            // Insert code required on object creation below this point.
        }
    }
}
