/*
 * Offers a fixed palette of twelve accent colours. The current accent is read and written directly
 * through the shared AppearanceManager, so a bound colour picker and the window's accent stay the
 * same colour.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media;
using FirstFloor.ModernUI.Presentation;
using LightChat.Utils;

namespace LightChat.Pages.Settings
{
    /// <summary>
    /// 外观：可选的主题色和当前的主题色
    /// </summary>
    public class AppearanceViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// These are ARGB hex strings, which the constructor parses into colours.
        /// </summary>
        private static readonly string[] accentColorStrings =
        {
            "#FF1BA1E2", "#FF60A917", "#FF008A00", "#FF00ABA9", "#FF0050EF", "#FF6A00FF",
            "#FFAA00FF", "#FFF472D0", "#FFD80073", "#FFA20025", "#FFE51400", "#FFFA6800"
        };

        public event PropertyChangedEventHandler PropertyChanged;

        public AppearanceViewModel()
        {
            // Parsed once per view model; the list is not changed afterwards.
            AccentColors = accentColorStrings.Select(RGButils.FromString).ToList();
        }

        public List<Color> AccentColors { get; private set; }

        public Color SelectedAccentColor
        {
            // There is no local field, so the getter always reflects the manager's current colour.
            get { return AppearanceManager.Current.AccentColor; }
            set
            {
                AppearanceManager.Current.AccentColor = value;
                // Raised after the manager is updated, so a bound selector reads the new value
                // back.
                if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs("SelectedAccentColor"));
            }
        }
    }
}
