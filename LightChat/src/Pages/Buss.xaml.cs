/*
 * Code-behind for a XAML user control that only loads its markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace LightChat.Pages
{
    public partial class Buss : UserControl
    {
        public Buss()
        {
            InitializeComponent();
        }
    }
}
