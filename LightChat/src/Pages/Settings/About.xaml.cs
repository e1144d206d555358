using System.Windows.Controls;

namespace LightChat.Pages.Settings
{
    /// <summary>
    /// Interaction logic for About.xaml
    /// </summary>
    public partial class About : UserControl
    {
        public About()
        {
            InitializeComponent();

            // Added after InitializeComponent, because the container exists only then. Start runs
            // once it is in the tree.
            var kaleidoscope = new LightChat.UI.Kaleidoscope();
            this.container.Children.Add(kaleidoscope);

            kaleidoscope.Start();

            this.tbkTitle.Text = "LightChat v" + Config.Version;
            // Insert code required on object creation below this point.
        }
    }
}
