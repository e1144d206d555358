// Stand-in for the outside ModernUI WPF library (FirstFloor.ModernUI), which no package registry
// serves: a plain window with a link menu and a page frame, a message dialog and a busy ring.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using FirstFloor.ModernUI.Presentation;

namespace FirstFloor.ModernUI.Windows.Controls
{
    /// <summary>
    /// Each link group's name with its links as a menu, the title links on the right, and below
    /// them the page at ContentSource. Each page is loaded once by its URI and kept.
    /// </summary>
    public class ModernWindow : Window
    {
        private readonly DockPanel header = new DockPanel();
        private readonly WrapPanel menu = new WrapPanel();
        private readonly StackPanel titleMenu = new StackPanel { Orientation = Orientation.Horizontal };
        private readonly ContentControl frame = new ContentControl();
        private readonly Dictionary<string, object> pages = new Dictionary<string, object>();
        private Uri contentSource;

        public ModernWindow()
        {
            MenuLinkGroups = new LinkGroupCollection();
            TitleLinks = new LinkCollection();
            MenuLinkGroups.CollectionChanged += Changed;
            TitleLinks.CollectionChanged += Changed;
            AppearanceManager.Current.PropertyChanged += (s, e) => ShowAccent();

            DockPanel.SetDock(titleMenu, Dock.Right);
            header.Children.Add(titleMenu);
            header.Children.Add(menu);
            DockPanel root = new DockPanel();
            DockPanel.SetDock(header, Dock.Top);
            root.Children.Add(header);
            root.Children.Add(frame);
            Content = root;
            Width = 900;
            Height = 640;
            ShowAccent();
        }

        public LinkGroupCollection MenuLinkGroups { get; }
        public LinkCollection TitleLinks { get; }

        public Uri ContentSource
        {
            get { return contentSource; }
            set
            {
                contentSource = value;
                object page;
                if (!pages.TryGetValue(value.OriginalString, out page))
                {
                    page = Application.LoadComponent(value);
                    pages[value.OriginalString] = page;
                }
                frame.Content = page;
            }
        }

        private void Changed(object sender, NotifyCollectionChangedEventArgs e)
        {
            Watch(e.NewItems);
            RebuildMenu();
        }

        private void Watch(IList items)
        {
            if (items == null) return;
            foreach (INotifyPropertyChanged item in items)
            {
                item.PropertyChanged += (s, e) => RebuildMenu();
                LinkGroup group = item as LinkGroup;
                if (group != null)
                {
                    group.Links.CollectionChanged += Changed;
                    Watch(group.Links);
                }
            }
        }

        private void RebuildMenu()
        {
            menu.Children.Clear();
            foreach (LinkGroup group in MenuLinkGroups)
            {
                menu.Children.Add(new TextBlock { Text = group.DisplayName, FontWeight = FontWeights.Bold, Margin = new Thickness(8, 4, 4, 4), Foreground = Brushes.White });
                foreach (Link link in group.Links) menu.Children.Add(LinkButton(link));
            }
            titleMenu.Children.Clear();
            foreach (Link link in TitleLinks) titleMenu.Children.Add(LinkButton(link));
        }

        private Button LinkButton(Link link)
        {
            Button button = new Button { Content = link.DisplayName, Margin = new Thickness(4), Padding = new Thickness(6, 2, 6, 2) };
            button.Click += (s, e) => ContentSource = link.Source;
            return button;
        }

        private void ShowAccent()
        {
            header.Background = new SolidColorBrush(AppearanceManager.Current.AccentColor);
        }
    }

    public class ModernDialog
    {
        public static MessageBoxResult ShowMessage(string text, string title, MessageBoxButton button)
        {
            // This stub uses the plain system message box, whereas the library's ShowMessage opens
            // its own styled ModernDialog window.
            return MessageBox.Show(text, title, button);
        }
    }

    /// <summary>
    /// A busy indicator: an indeterminate progress bar.
    /// </summary>
    public class ModernProgressRing : ProgressBar
    {
        /// <summary>
        /// This stub uses an indeterminate progress bar, whereas the library's ModernProgressRing
        /// is a separately drawn ring control.
        /// </summary>
        public ModernProgressRing()
        {
            IsIndeterminate = true;
            Width = 120;
            Height = 8;
        }
    }
}
