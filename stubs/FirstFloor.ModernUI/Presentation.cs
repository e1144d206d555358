// Stand-in for the outside ModernUI WPF library (FirstFloor.ModernUI), which no package registry
// serves: the links, link groups and accent colour that the program's window uses.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Markup;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Presentation")]
[assembly: XmlnsDefinition("http://firstfloorsoftware.com/ModernUI", "FirstFloor.ModernUI.Windows.Controls")]

namespace FirstFloor.ModernUI.Presentation
{
    public class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class Link : NotifyPropertyChanged
    {
        private string displayName;
        private Uri source;

        public string DisplayName { get { return displayName; } set { Set(ref displayName, value, "DisplayName"); } }
        public Uri Source { get { return source; } set { Set(ref source, value, "Source"); } }
    }

    public class LinkCollection : ObservableCollection<Link>
    {
    }

    public class LinkGroup : NotifyPropertyChanged
    {
        private string displayName;

        public LinkGroup()
        {
            Links = new LinkCollection();
        }

        public string DisplayName { get { return displayName; } set { Set(ref displayName, value, "DisplayName"); } }
        public LinkCollection Links { get; }
    }

    public class LinkGroupCollection : ObservableCollection<LinkGroup>
    {
    }

    public class AppearanceManager : NotifyPropertyChanged
    {
        private Color accentColor = Color.FromRgb(0x1b, 0xa1, 0xe2);

        public static AppearanceManager Current { get; } = new AppearanceManager();

        /// <summary>
        /// This stub only stores the colour and raises PropertyChanged, whereas the library's
        /// setter also updates the application's accent colour and brush resources.
        /// </summary>
        public Color AccentColor { get { return accentColor; } set { Set(ref accentColor, value, "AccentColor"); } }
    }
}
